/*
 * Offer panel view holding one container per offer type, each pairing a UIOffer with its button
 * group. Awake wires every container's buttons to one handler. That handler hides the panel and
 * maps the released button id to a TypeButton for CallButtonStatus. ActiveOffer shows the
 * containers whose type matches the request and hides the rest.
 */
using System;
using UnityEngine;

namespace UserMessages
{
    public class UIUserOfferMessage : UIUserMessageElement
    {
        [System.Serializable]
        class OfferContainer
        {
            public TypeOffer Type;
            [SerializeField] private UIOffer Offer;
            [SerializeField] UIPointerDownUpElements Buttons;

            public void Init(Action<int,bool> callbackBtns)
            {
                if (Buttons != null)
                {
                    // Removing before adding keeps a repeated Init from subscribing the handler
                    // twice.
                    Buttons.Callback -= callbackBtns;
                    Buttons.Callback += callbackBtns;
                }
            }

            public void Active(bool state,string buttonAcceptText, bool additional = false)
            {
                if (Offer != null)
                {
                    Offer.Active(state, buttonAcceptText, additional);
                }
            }
        }

        [SerializeField] OfferContainer[] Offers;

        [SerializeField] int iCancel;
        [SerializeField] int iAccept = 1;
        [SerializeField] int iExit = 2;

        void Validate()
        {
        }

        void Awake()
        {
            Validate();
            LocalInit();
        }

        void LocalInit()
        {
            Action<int, bool> callback = OnClickButtonsExtraHelp;
            for (int i = 0; i < Offers.Length; i++)
            {
                Offers[i].Init(callback);
            }
        }

        void OnClickButtonsExtraHelp(int id, bool state)
        {
            // Only releases count; Accept is checked first, and unmatched ids become Error.
            if (state)
                return;
            Active(false);
            TypeButton type = TypeButton.Error;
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
            UserOfferMessageUIParams offerParams = prmts as UserOfferMessageUIParams;
            // Non-offer parameters return false before any container is touched.
            return offerParams != null && ActiveOffer(offerParams);
        }

        public bool ActiveOffer(UserOfferMessageUIParams prms)
        {
            bool shown = false;
            for (int i = 0; i < Offers.Length; i++)
            {
                var offer = Offers[i];
                // Several containers with the same type would all be shown. If none match, every
                // container is hidden, the panel's own state is left alone and false is returned.
                bool state = offer.Type == prms.Type;
                if (state)
                {
                    shown = true;
                    Active(true);
                }

                // The additional flag passed to UIOffer is true only for the Review show type.
                offer.Active(state,prms.ButtonAcceptMessage, prms.ShowType == ShowTypeOffer.Review);
            }
            return shown;
        }
    }
}
