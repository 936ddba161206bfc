/*
 * Dialog panel view that fills texts, images and button looks from UserMessageUIParams, then turns
 * button releases into TypeButton results. Awake hooks up the button group and an optional slide
 * gesture. Both hide the panel, but only a button release reports a result, through the base
 * class's CallButtonStatus. SetParameters decides for each element what to show, and the accept
 * button is greyed out and made unclickable whenever isAccept is false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UserMessages
{
    public class UIUserDialogMessage : UIUserMessageElement
    {
        /// <summary>
        /// Button ids as reported by the button group; the defaults are 0, 1 and 2.
        /// </summary>
        [SerializeField] int iCancel;
        [SerializeField] int iAccept = 1;
        [SerializeField] int iExit = 2;
        
        [SerializeField] Text MainMessage;
        [SerializeField] Text MainMesageOnly;
        [SerializeField] Image MainImage;
        [SerializeField] Image MainImageOnly;
        [SerializeField] Text CancelMessage;
        [SerializeField] Image CancelImage;
        [SerializeField] Text AcceptMesssage;
        [SerializeField] Image AcceptImage;
        [SerializeField] UIPointerDownUpElements Buttons;


        [SerializeField] Sprite Cancel;
        [SerializeField] Sprite Accept;
        [SerializeField] Sprite Default;

        [SerializeField] Color Green;
        [SerializeField] Color Gray;

        [SerializeField]private UISlideEvent SlideEvent;

        void Validate()
        {
        }

        void Awake()
        {
            if (Buttons)
            {
                Buttons.Callback += OnClickButtonsExtraHelp;
            }
            Validate();

            if (SlideEvent)
            {
                SlideEvent.Slide += OnSlide;
            }
        }

        void OnSlide()
        {
            Active(false);
        }

        void OnClickButtonsExtraHelp(int id, bool state)
        {
            // Acts on release only; the press (state true) is ignored.
            if (state)
                return;
            Active(false);
            TypeButton type = TypeButton.Error;
            // Ids are checked for Accept first, so if two ids are equal Accept wins; any unmatched
            // id becomes Error.
            if (id == iAccept)
            {
                type = TypeButton.Accept;
            }
            else if (id == iCancel)
            {
                type = TypeButton.Cancel;
            }
            else if (id == iExit)
            {
                type = TypeButton.Exit;
            }
            CallButtonStatus(type);
        }

        public override bool SetParameters(DefaultUserMessageUIParams prmts)
        {
            // Any other parameter type is refused with false, and the panel stays as it was.
            UserMessageUIParams dialogParams = prmts as UserMessageUIParams;
            if (dialogParams == null)
                return false;
            SetParameters(dialogParams);
            return true;
        }

        public void SetParameters(UserMessageUIParams prmts)
        {
            // The main sprite decides the layout: with one, the text goes to MainMessage beside
            // MainImage; without one, it goes to MainMesageOnly. For the death dialog mainSprite
            // is null, so MainMessage and MainImage are disabled and the text shows in
            // MainMesageOnly.
            bool haveMain = prmts.mainSprite != null;
            bool haveAccept = prmts.isAccept;
            bool haveAcceptIcon = prmts.acceptSprite != null;
            bool haveAcceptMessage = !string.IsNullOrEmpty(prmts.accept);
            // The large image-only layout is used when there is a main sprite, no accept text and
            // an assigned MainImageOnly; MainImage is then hidden.
            bool haveMainSpriteOnly = haveMain && !haveAcceptMessage &&
                                      MainImageOnly;

            if (MainMessage)
            {
                if (haveMain)
                    MainMessage.text = prmts.main;
                MainMessage.enabled = haveMain;
            }

            if (MainMesageOnly)
            {
                if(!haveMain)
                    MainMesageOnly.text = prmts.main;
                MainMesageOnly.enabled =!haveMain;
            }

            if (MainImageOnly)
            {
                MainImageOnly.enabled = haveMainSpriteOnly;
                if (haveMainSpriteOnly)
                {
                    MainImageOnly.sprite = prmts.mainSprite;
                }
            }
            if (MainImage)
            {
                MainImage.enabled = haveMain && !haveMainSpriteOnly;
                if (haveMain&& !haveMainSpriteOnly)
                {
                    MainImage.sprite = prmts.mainSprite;
                }
            }
            if (CancelImage)
            {
                CancelImage.enabled = prmts.cancelSprite != null;
                CancelImage.sprite = prmts.cancelSprite;
            }
            if (CancelMessage)
            {
                // Cancel text is always shown, even when it is empty or null.
                CancelMessage.enabled = true;
                CancelMessage.text = prmts.cancel;
            }
            if (AcceptMesssage)
            {
                AcceptMesssage.enabled = haveAccept;
                if (haveAccept)
                {
                    AcceptMesssage.text = prmts.accept;
                }
            }
            if (AcceptImage)
            {
                AcceptImage.enabled = haveAcceptIcon && haveAccept;
                if (haveAcceptIcon && haveAccept)
                {
                    AcceptImage.sprite = prmts.acceptSprite;
                }
            }
            if (Buttons)
            {
                Buttons.SetColorTriggerSprite(iAccept, haveAccept ? Green : Gray);
                Sprite sprite = Default;
                // Red gives the Cancel sprite, Green the Accept sprite, and anything else Default.
                if (prmts.TypeCancel == TypeSpriteButton.Red)
                    sprite = Cancel;
                else if (prmts.TypeCancel == TypeSpriteButton.Green)
                    sprite = Accept;
                Buttons.SetTriggerSprite(iCancel, sprite);
                Buttons.ActiveClickable(iAccept, haveAccept);
            }
            
            
            // The panel is made visible only after every element has been set.
            Active(true);
        }
    }
}
