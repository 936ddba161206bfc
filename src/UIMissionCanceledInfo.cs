/// <summary>
/// Shows the canceled-mission element by calling Active(true); it has no content to fill.
/// </summary>
public sealed class UIMissionCanceledInfo : IPanelElementUI
{
	public void Set()
	{
		Active(true);
	}
}
