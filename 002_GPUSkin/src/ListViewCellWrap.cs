/*
 * Registers ListViewCell for Lua under EnhancedScrollerCellView, adding no members of its own.
 */
using LuaInterface;

public class ListViewCellWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ListViewCell), typeof(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView), null);
		L.EndClass();
	}
}
