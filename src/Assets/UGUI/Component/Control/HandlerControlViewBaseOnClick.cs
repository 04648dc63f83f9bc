using Assets.UGUI.Component.Control;

/// <summary>
/// Called when a cell view of a page list is clicked; sender is the clicked view.
/// </summary>
public delegate void HandlerControlViewBaseOnClick(ControlViewBase sender);
