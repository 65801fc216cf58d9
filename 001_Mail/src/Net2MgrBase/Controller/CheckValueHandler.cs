/*
 * Signature that takes a sender and a value of any type and returns a boolean result.
 */
namespace Net2MgrBase.Controller;

public delegate bool CheckValueHandler(object sender, object value);
