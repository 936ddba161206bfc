using UnityEngine;

/// <summary>
/// Подсчет времени, удобен для действий
/// </summary>
internal class TimerActionModule
{
	float timeToWait;
	/// <summary>
	/// Starts at 0, so CheckEnd reports finished until the first Reset.
	/// </summary>
	float curTimer = 0;

	public TimerActionModule(float timer = 0f)
	{
		Init(timer);
	}

	public void Init(float timer)
	{
		timeToWait = timer;
	}

	public void Reset()
	{
		curTimer = timeToWait;
	}

	public void Update()
	{
 		if(curTimer > 0)
		{
			curTimer -= TimeManager.TimeDeltaTime;
		}
	}

	/// <summary>
	/// Проверка на истечение времени
	/// Возвращает 1, когда время истекло, иначе 0
	/// </summary>
	public int CheckEnd()
	{
		// Returns an int so callers can use it in arithmetic. A 0.1 timer at 60 fps ends after
		// about six Updates.
		return (curTimer <= 0) ? 1 : 0;		
	}
}
