/*
 * Builds two reusable dialog parameter sets, one for player death and one for mission failure, and
 * shows them through ManagerUserMessages. StaticData.RUL picks Russian or English text. Start must
 * run before OnDeathPlayer or OnMissionFail, because both reuse the objects built there. Each call
 * enables the accept button only if a rewarded video or interstitial ad is loaded, stores the
 * callbacks, hides all panels and shows the dialog.
 */
using System;
using UnityEngine;

namespace UserMessages {
	public class ControllerUserDialogMessage : MonoBehaviour
	{
		public static ControllerUserDialogMessage I;

		UserDialogMessageParams deathParams;
		UserDialogMessageParams missionFailParams;

		public event Action<int> ResultButtonClick;

		void Awake()
		{
			I = this;
		}

		void Start()
		{
			InitKostili();
		}

		void InitKostili ()
		{
			deathParams = new UserDialogMessageParams()
			{
				UIParams = new UserMessageUIParams()
				{
					main = StaticData.RUL ? "Ты погиб.\n Продолжить?" : "You died.\n Continue?",
					cancel = StaticData.RUL ? "Рестарт" : "Restart",
					accept = StaticData.RUL ? "Бесплатно" : "Free",
					mainSprite = null,
					cancelSprite = SpriteData.I.Restart,
                    acceptSprite = SpriteData.I.AdVideoWatch
				}
			};

			// This set gives no cancelSprite, so that field keeps whatever default
			// UserMessageUIParams has.
			missionFailParams = new UserDialogMessageParams()
			{
				UIParams = new UserMessageUIParams()
				{
                    main = StaticData.RUL ? "Миссия провалена.\n Продолжить?" : "Mission failed.\n Continue?",
					cancel = StaticData.RUL ? "Сначала" : "Try again",
					accept = StaticData.RUL ? "Продолжить" : "Checkpoint",
					mainSprite = null,
					acceptSprite = SpriteData.I.AdVideoWatch
				}
			};
		}

		void Show(DefaultUserMessageParams prmts)
		{
			// HideAll runs first, so any active panel's pending message is abandoned and its
			// OnCancel runs before this dialog is stored.
			ManagerUserMessages.HideAll();
			ManagerUserMessages.SetMessage(prmts);
		}

		public void OnDeathPlayer(Action onAccept,Action onCancel)
		{
            // isAccept follows ad availability at the moment of this call, not at Start.
            deathParams.UIParams.isAccept = Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();
			deathParams.OnAccept = onAccept;
			deathParams.OnCancel = onCancel;
			Show(deathParams);
		}

		public void OnMissionFail(Action onAccept, Action onCancel)
		{
            missionFailParams.UIParams.isAccept = Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();
            missionFailParams.OnAccept = onAccept;
			missionFailParams.OnCancel = onCancel;
			Show(missionFailParams);
		}
	}
}
