using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrilaVan {

	public class MoveTowerTank : MonoBehaviour, IOwner, IAnchor {

		// MARK: <=====> указатели на башни не стандартны для модели
		[SerializeField] private Transform m_Tower;       // У моего танка будет одна башня
		[SerializeField] private Transform m_TowerPivot;  // В наследииков может быть несколько.
		private Transform m_Camera;

		[SerializeField] private PropertiesWeapon m_Weapon;   // Танк будет стрелять из обычной пушки...
		[SerializeField] private Transform m_FirePivot;   // Из указанного дула

		[SerializeField] private VehicleInfo m_VI;    // Скрипт отвеает за состояние транспорта. Если игрок сидит в транспорте, то это изветсно.


		private bool m_IsActivate = false;    // Хранит состояние 'Игрок сидит в транспорте'



		[SerializeField] bool Kostil_FindPlayerTank = false;
		static public event Action<bool> PlayerSeatInTank;
		bool EventOnSeatTank = false;

		

		// MARK: IOWNER WEAP
		public TypeOwner GetTypeOwner {
			get {
				return TypeOwner.Character;
			}
		}

		public GameObject GameObj {
			get {
				return gameObject;
			}
		}

		public IAnchor Anchor {
			get {
				return this;
			}
		}


		// Точка стрельбы из указанной потой пушки.
		public Transform GetAnchor(int slot) {
			// The slot is ignored; every slot fires from the same muzzle.
			return m_FirePivot;
		}

		public bool CheckIgnoreObject(Transform obj) {
			return gameObject == null || obj == transform;
		}
		// MARK: =================


		private IEnumerator InitWeapon() {
			// Waits one frame, so the weapon is set up after every Start of this frame has run.
			yield return null;

			// Урон.
			int DAMEGE = 0;     // Критично. Мат. вещи.
 
			GlobalWeapon wep = new GlobalWeapon(new WeaponInfo(70, 1000, "TankFire")
				.SetBaseData(30, 1020, 3.00f, 1.75f)
				.SetDispersion(0f, 0f, 0f, 0f)
				.SetDamage(DAMEGE)
				.SetProjectile(2, 100f, 200f, 500f, 1)
				.SetMisc(5, false, true));

			// Устанавливаем патроны
			wep.ReloadCage();

			// Запрещаем лимитность патронов
			wep.SetLimitAmmo(false);

			// Производим инициализацию
			m_Weapon.Initialize(this, wep);
		}

		void Start() {
			// FreeLookCam.I must exist before this Start runs.
			m_Camera = FreeLookCam.I.camTrans;
			StartCoroutine(InitWeapon());
		}

		// MARK: <=====> Events.
		void OnEnable() {
			PlayerController.I.VehicleControl.InVeh += OnInVeh;    // Определение состояния села!
			PlayerController.I.VehicleControl.OutVeh += OnOutVeh;   // Определение состояния вышел!
		}

		void OnDisable() {
			UserInterfaceCallback.ClickAttack -= OnClickAttack;     // Установка/отписка атака
			PlayerController.I.VehicleControl.InVeh -= OnInVeh;
			PlayerController.I.VehicleControl.OutVeh -= OnOutVeh;

			attack = false;     // Запрещает артиллерии штреллять во время отсутствия в ратнике ;)
		}

		void OnClickAttack(int id, bool state) {
			// Only the vehicle's attack button counts; firing continues every frame while it is held.
			if(id != ButtonAttack.Vehicle) return;     // не стрелять!        Устанавливает состояние стрельбы в updae
			attack = state;
		}

		void OnInVeh(VehicleInfo veh) {
			if(veh == m_VI) {
				// Активация логики танка...
				m_IsActivate = true;

				// Подписка на огонь!
				UserInterfaceCallback.ClickAttack -= OnClickAttack;
				UserInterfaceCallback.ClickAttack += OnClickAttack;


				MiniKostilMissionController.SetIsTank();


				if(Kostil_FindPlayerTank == true) {

					if(EventOnSeatTank == false) {
						EventOnSeatTank = true;
						UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Игрок нашел танк }");
					}

					// With this flag set, the wanted level changes only after the ad result, in
					// OnRewardVideo.
					AdGenerator.Static_ShowAnyAD(true, 1, OnRewardVideo);
				} else {
					ControllerMiscPolice.I.IsTakeRating = false;         // Кончили ругать
					ControllerMiscPolice.I.Stars = ControllerMiscPolice.StarsCount;
				}

				// Активируем тревожность.
				PlayerSeatInTank?.Invoke(true);

				return;
			}
		}

		void OnRewardVideo(bool state) {
			if(state == true) {
				// Later boardings skip the ad once it has been watched.
				Kostil_FindPlayerTank = false;

				ControllerMiscPolice.I.IsTakeRating = false;         // Кончили ругать
				ControllerMiscPolice.I.Stars = ControllerMiscPolice.StarsCount;

				UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Игрок нашел танк, досмотрел рекламу }");

			} else {
				UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Игрок нашел танк, не досмотрел рекламу }");

				ControllerMiscPolice.I.IsTakeRating = true;
				ControllerMiscPolice.I.Stars = 0;
				// Called by name: renaming ForceOut breaks this with no compile error.
				Invoke("ForceOut", 0.1f);
			}
		}

		void ForceOut() {
			PlayerController.I.VehicleControl.GetOutOfVehicleWithBlockOffer();
		}


		void OnOutVeh(VehicleInfo veh) {
			// Runs for any vehicle the player leaves, not just this tank.
			ControllerMiscPolice.I.IsTakeRating = true;
			if (veh == m_VI) {
				// Деактивация логики танка...
				m_IsActivate = false;

				// Отписка от огня.
				UserInterfaceCallback.ClickAttack -= OnClickAttack;

				// Деактивируем тревожность.
				PlayerSeatInTank?.Invoke(false);

				// Больше активных действий не требуется (ведь игрок покинул транспорт :( )
				attack = false;
				return;
			}
		}

		// MARK: Rotation TANK
		void RotationTower() {
			Vector3 towerEuler = m_Tower.rotation.eulerAngles;
			Vector3 cameraEuler = m_Camera.rotation.eulerAngles;
			Vector3 pivotEuler = m_TowerPivot.rotation.eulerAngles;

			if(cameraEuler.y < 180f) {
				m_Tower.rotation = Quaternion.Euler(new Vector3(-pivotEuler.x, 0f, -pivotEuler.z)) * Quaternion.Euler(Vector3.Lerp(new Vector3(0f, cameraEuler.y+180, 0f), new Vector3(0f, towerEuler.y, 0f), Time.deltaTime));
			} else {
				m_Tower.rotation = Quaternion.Euler(new Vector3(-pivotEuler.x, 0f, -pivotEuler.z)) * Quaternion.Euler(Vector3.Lerp(new Vector3(0f, cameraEuler.y-180, 0f), new Vector3(0f, towerEuler.y, 0f), Time.deltaTime));
			}
		}



		bool attack = false;
		void Update() {
			// Clearing here means a held attack button never fires while the player is not seated.
			if(m_IsActivate == false) { attack = false; return;}      // Продени. Огонь нет. Жду, пока сяшь.
			if(attack == true) Fire();
		}

		void Fire() {
			m_Weapon.Fire();
		}
	}
}
