/*
 * Scene-wide controller that shows the dialog panel and turns its button results into callbacks.
 * Awake publishes the instance in the static I. Start subscribes to the panel's ButtonStatus and
 * builds the prepared death and mission-fail parameter sets, so OnDeathPlayer and OnMissionFail
 * need Start to have run first. Every show path stores one accept and one cancel callback,
 * replacing the previous pair, raises ShowMessage, then hands the UI parameters to the panel. When
 * the player presses a button, OnButtonsStatus runs the stored callback and reports 1 or 0 through
 * ResultButtonClick.
 */
using System;
using UnityEngine;

using UserMessages;

namespace UserDialogMessage
{
    public interface IShow
    {
        bool Show(TypeUserMessage TypeMessage);
    }

    public class ControllerUserDialogMessage : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it is null until an instance has woken and then holds the last
        /// instance to do so.
        /// </summary>
        public static ControllerUserDialogMessage I;
        public UIUserDialogMessage UIUserDialogMessagePanel;
        [SerializeField] TypeUserMessage m_TypeMessage = TypeUserMessage.Dialog;

        private Action OnAccept;
        private Action OnCancel;

        private UserDialogMessageControllerParams deathParams;
        private UserDialogMessageControllerParams missionFailParams;

        public event Action<TypeUserMessage> ShowMessage;

        void Awake()
        {
            I = this;
        }

        void Start()
        {
            // The type argument from the panel is dropped; only the pressed button kind is
            // forwarded.
            UIUserDialogMessagePanel.ButtonStatus += (type, status) => OnButtonsStatus(status);
            InitKostili();
        }

        public void SetUserDialogMessage(UserDialogMessageControllerParams prmts)
        {
            if (prmts == null)
                return;
            // A missing or destroyed panel makes the call a no-op, and the callbacks stored by the
            // previous show stay in place.
            if (UIUserDialogMessagePanel)
            {
                OnAccept = prmts.OnAccept;
                OnCancel = prmts.OnCancel;
                Show(prmts);
            }
        }

        public event Action<int> ResultButtonClick;

        void OnButtonsStatus(TypeButton status)
        {
            int result = -1;
            switch (status)
            {
                case TypeButton.Accept:
                    result = 1;
                    if (OnAccept != null)
                    {
                        OnAccept();
                    }
                    break;
                case TypeButton.Cancel:
                case TypeButton.Exit:
                    result = 0;
                    if (OnCancel != null)
                    {
                        OnCancel();
                    }
                    break;
                // An error runs the cancel callback, but result stays -1, so ResultButtonClick is
                // not raised.
                case TypeButton.Error:
                    result = -1;
                    if (OnCancel != null)
                    {
                        OnCancel();
                    }
                    break;
            }
            // Only Accept (1) and Cancel or Exit (0) reach ResultButtonClick subscribers.
            if (result != -1)
            {
                if (ResultButtonClick != null)
                    ResultButtonClick(result);
            }
        }

        private void Show(UserDialogMessageControllerParams prmts)
        {
            if (ShowMessage != null)
                ShowMessage(m_TypeMessage);
            UIUserDialogMessagePanel.SetParameters(prmts.UIParams);
        }

        void InitKostili()
        {
            // Both sets pick their texts by StaticData.RUL and read their sprites from
            // SpriteData.I, which must already exist when Start runs.
            deathParams = new UserDialogMessageControllerParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    main = StaticData.RUL ? "Ты погиб.\n Продолжить?" : "You died.\n Continue?",
                    cancel =  StaticData.RUL ? "Рестарт" : "Restart",
                    accept = StaticData.RUL ? "Бесплатно": "Free",
                    mainSprite = null,
                    cancelSprite = SpriteData.I.Restart,
                    acceptSprite = SpriteData.I.AdVideoWatch
                }
            };
            missionFailParams = new UserDialogMessageControllerParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    main = StaticData.RUL ? "Миссия провалена.\n Продолжить?" : "Mission failed.\n Continue?",
                    cancel = StaticData.RUL ? "Сначала" : "Try again",
                    accept =  StaticData.RUL ? "Продолжить" : "Checkpoint",
                    mainSprite = null,
                    acceptSprite = SpriteData.I.AdVideoWatch
                }
            };
        }

        public void OnDeathPlayer(Action onAccept, Action onCancel)
        {
            OnAccept = onAccept;
            OnCancel = onCancel;
            // The accept button is enabled only while Advertising.AdCernel reports a rewarded
            // video or interstitial as loaded; the shared deathParams object is changed in place
            // on each call.
            deathParams.UIParams.isAccept = Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();   
            Show(deathParams);
        }

        public void OnMissionFail(Action onAccept, Action onCancel)
        {
            OnAccept = onAccept;
            OnCancel = onCancel;
            missionFailParams.UIParams.isAccept = Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();
            Show(missionFailParams);
        }
    }
}
