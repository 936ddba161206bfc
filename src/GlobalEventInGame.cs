using System;

/// <summary>
/// Events start as empty delegates so they can be invoked without a null check.
/// </summary>
public static class GlobalEventInGame
{
    #region public events
    /// <summary>
    /// Когда игрок помер
    /// </summary>
    public static Action PlayerIsDeath = ()=> {  };

    /// <summary>
    /// Когда игрока возродили
    /// </summary>
    public static Action PlayerRespawn = () => { };
    
    /// <summary>
    /// Провал миссии
    /// </summary>
	public static Action MissionFail = () => { };
	
	/// <summary>
	/// Выплнение миссии
	/// </summary>
	public static Action MissionComplete = () => { };
    #endregion
    
	/// <summary>
	/// Replaces every event with an empty delegate, dropping all subscribers.
	/// </summary>
	public static void SetDefault()
	{
        PlayerIsDeath = () =>  { };
        PlayerRespawn = () => { };
		MissionFail = () => { };
		MissionComplete = () => { };
	}
}
