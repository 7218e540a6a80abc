// Stand-in for NGUI's UIWidgetContainer (base of buttons, toggles, grids...).
using UnityEngine;

// This game's NGUI builds it on the game's Controller: TencentUserDataMgr, a UIWidgetContainer,
// calls RegistEvent/UnRegistEvent as its own.
public abstract class UIWidgetContainer : Controller
{
}
