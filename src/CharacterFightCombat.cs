using Koyaanisqatsi;
using UnityEngine;

/// <summary>
/// Боевые комбо действия.
/// </summary>
public class CharacterFightCombat : AbstractFightCombat,IState
{
	CharacterCombat CombatControl;

	TimerActionModule actionModule;

	bool isActive;

	int[] inputParams;
	StateInfo[] statesInfo;

	public CharacterFightCombat(CharacterCombat combatControl)
	{
		CombatControl = combatControl;
		
		// Создать параметры для возможности перехода к действиям.

		inputParams = new int[StaticDataCharacterCombat.CountCharacterWeaponActions];
		statesInfo = new StateInfo[StaticDataCharacterCombat.CountCharacterWeaponActions];

		actionModule = new TimerActionModule(0.1f);

		// Rows are indexed by target state. A priorityTrans of 0 can never be chosen, since the
		// comparison is strict and the current priority is at least 0. A negative speedAnimTrans
		// skips the crossfade.
		statesInfo[(int)CharacterWeaponCombat.Relax] = new StateInfo(1)
		{
			priorityTrans = new []{0,3,2,0,4,0,5,6},
			speedTrans = new float[] {0,0.25f,0.25f,0,0,0,0,0},
			speedAnimTrans = new float[] {0,0.25f,0.25f,0,0.25f,0,0,0.25f},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
	    };

		statesInfo[(int)CharacterWeaponCombat.Combat] = new StateInfo(2)
		{
			priorityTrans = new []{1,0,3,0,4,0,0,0},
			speedTrans = new float[] {0,0,0.15f,0,0,0,0,0},
			speedAnimTrans = new float[] {0.1f,0,0.15f,0,0.15f,0,0,0},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
		};

		statesInfo[(int)CharacterWeaponCombat.Aim] = new StateInfo(2)
		{
			priorityTrans = new []{1,3,0,4,5,0,0,0},
			speedTrans = new float[8],
			speedAnimTrans = new float[] {0.25f,0.15f,0,0.1f,0.15f,0,0,0},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
		};

		statesInfo[(int)CharacterWeaponCombat.Attack] = new StateInfo(3)
		{
			priorityTrans = new []{0,0,1,2,0,4,0,0},
			speedTrans = new float[8],
			speedAnimTrans = new float[] {0,0,0.1f,0,0,-0.1f,0,0},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
		};

		statesInfo[(int)CharacterWeaponCombat.Reload] = new StateInfo(4)
		{
			priorityTrans = new []{1,3,2,0,0,0,0,5},
			speedTrans = new float[] {0.25f,0.25f,0.25f,0,0,0,0,0},
			speedAnimTrans = new float[] {0.25f,0.25f,0.25f,0,0,0,0,0.25f},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
		};

		statesInfo[(int)CharacterWeaponCombat.BetweenAttacks] = new StateInfo(3)
		{
			priorityTrans = new []{0,0,1,2,0,0,0,0},
			speedTrans = new float[8],
			speedAnimTrans = new float[] {0,0,0.1f,0.1f,0,0,0,0},
			CheckActionEnd = emptyTrue,
			ActionStart = empty
		};

		// PickUpWeapon and ReturnBackWeapon hold their priority until the 0.1 s timer ends. The other
		// states always count as ended, so any allowed input leaves them at once.
		statesInfo[(int)CharacterWeaponCombat.PickUpWeapon] = new StateInfo(2)
		{
			priorityTrans = new []{1,0,0,0,0,0,0,3},
			speedTrans = new float[8] {0,0,0,0,0,0,0,0.1f},
			speedAnimTrans = new float[8] {0.15f,0,0,0,0,0,0,0.1f},
			CheckActionEnd = CheckPickUpEnd,
			ActionStart = ChangeActionModule
		};

		statesInfo[(int)CharacterWeaponCombat.ReturnBackWeapon] = new StateInfo(3)
		{
			priorityTrans = new []{1,0,0,0,0,0,2,0},
			speedTrans = new float[8],
			speedAnimTrans = new float[] {0.15f,0,0,0,0,0,0.15f,0},
			CheckActionEnd = CheckActionEnd,
			ActionStart = ChangeActionModule
		};
    }

	/// <summary>
	/// Never finishes by itself, so CombatControl has to leave it.
	/// </summary>
	public bool Finish
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// The upper layer is muted while fighting and restored in Exit.
	/// </summary>
	public void Start()
	{
		CombatControl.Anim.SetLayerWeight(CommonCharacterInfo.UpLayer,0f);
		isActive = true;
	}

	public void Exit()
	{
		// Восстанавливаем анимации для верхней части тела.
		CombatControl.Anim.SetLayerWeight(CommonCharacterInfo.UpLayer,1f);
		isActive = false;
	}

	public void Update()
	{
		if(!isActive)
		{
			return;
		}

		actionModule.Update();

		CharacterWeaponCombat curState = CombatControl.CurrentState;
		CharacterWeaponCombat nextState = CombatControl.NextState;

		CharacterWeaponCombat inCurState = curState;
		StateInfo curInfo = statesInfo[(int)curState];

		int iCheckNextState = CheckNextState(curInfo);

		if(iCheckNextState > -1)
		{
			CharacterWeaponCombat nextInState = (CharacterWeaponCombat)iCheckNextState;
			
			// Skips the current state and one already pending. A transition still in progress is
			// cancelled before the new one starts.
			if(curState != nextInState && nextInState != nextState)
			{
				if(curState != nextState)
				{
					CombatControl.Transition.Cancel();
				}
				
				CombatControl.NextState = nextInState;
				CombatControl.Transition.Start(curInfo.speedTrans[iCheckNextState]);
				
				if(curInfo.speedAnimTrans[iCheckNextState] >= 0f)
				{
					CombatControl.Anim.CrossFadeInFixedTime(AnimHashes.CombatStates[iCheckNextState],curInfo.speedAnimTrans[iCheckNextState],CommonCharacterInfo.UpLayer);
				}
			}
		}

		// If CurrentState changed during this update, the new state's ActionStart runs once, which
		// resets the timer for PickUpWeapon and ReturnBackWeapon.
		if(inCurState != CombatControl.CurrentState)
		{
			statesInfo[(int)CombatControl.CurrentState].ActionStart();
		}
	}

	/// Действие 1 --------------------------

	/// <summary>
	/// Выставлние таймера для события окончания действия
	/// </summary>
	private void ChangeActionModule()
	{
		actionModule.Reset();
	}

	/// <summary>
	/// Событие окончания действия
	/// </summary>
	/// <returns></returns>
	private int CheckActionEnd()
	{
		return actionModule.CheckEnd();
	}

	/// <summary>
	/// Событие окончания действия поднятия оружия, только 1 раз можно воспользоваться
	/// </summary>
	/// <returns></returns>
	private int CheckPickUpEnd()
	{
		int isEnd = CheckActionEnd();
		
		if(isEnd == 1)
		{
			// Поднятие оружия в руку.
			CombatControl.IsEquipWeapon = true;
		}

		return isEnd;
	}
	/// Действие 1 --------------------------
	

	// Мозг кофбета.
	private int CheckNextState(StateInfo curState)
	{
		CheckInput(CombatControl.InputData);

		int result = -1;

		int isEndCurState = curState.CheckActionEnd();

		int i = 0,curParam;
		// An ended state competes from priority 0. Among set inputs the highest priorityTrans
		// wins, and equal values keep the lower index. From state 0 with inputs 1 and 2 set, 3
		// beats 2 and the result is 1.
		int curPriority = curState.priority * (1 - isEndCurState);

		for(;i < inputParams.Length; i++)
		{
			// Если текущий приоритет меньше следующего, то разрешаем переход.
			curParam = inputParams[i] & ((curPriority < curState.priorityTrans[i]) ? 1 : 0);
			// Выбираем состояние.
			result = result * (1 - curParam) + i * curParam;
			// Устанавливаем приоритет.
			curPriority = curPriority * (1 - curParam) + curState.priorityTrans[i] * curParam;
		}
		
		return result;
	}

	/// <summary>
	/// Inputs must be exactly 0 or 1, because they are combined with &amp; and 1 - x. Entry 0 is
	/// the idle input and stays 0 whenever any other input is set.
	/// </summary>
	private void CheckInput(InputCharacterCombat input)
	{
		// Обновление вручную - некоторые блокируются.
		inputParams[(int)CharacterWeaponCombat.ReturnBackWeapon] = input.ReturnInBackWeapon;
		inputParams[(int)CharacterWeaponCombat.PickUpWeapon] = input.PickUpWeapon;

		int isExistInput = 0;

		for(int i = 1;i < inputParams.Length;i++)
		{
			isExistInput |= inputParams[i];
		}

		inputParams[0] = 1 - isExistInput;
	}
}
