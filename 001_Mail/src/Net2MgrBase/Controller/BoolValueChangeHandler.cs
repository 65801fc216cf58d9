/*
 * Callback signature that passes a sender and a boolean validity flag, used by
 * I_Controller.OnValidityChanged.
 */
namespace Net2MgrBase.Controller;

public delegate void BoolValueChangeHandler(object sender, bool valid);
