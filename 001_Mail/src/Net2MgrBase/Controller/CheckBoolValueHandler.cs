/*
 * Signature that takes a sender and a boolean value and returns a boolean result.
 */
namespace Net2MgrBase.Controller;

public delegate bool CheckBoolValueHandler(object sender, bool value);
