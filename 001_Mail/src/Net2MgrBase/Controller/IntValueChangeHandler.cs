/*
 * Callback signature that passes a sender together with an integer value.
 */
namespace Net2MgrBase.Controller;

public delegate void IntValueChangeHandler(object sender, int value);
