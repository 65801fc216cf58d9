/*
 * Callback signature that passes a sender and a flag saying whether it is running.
 */
using Net2MgrBase.Controller;

namespace Net2MgrBase.Controller;
public delegate void OnStateChange(object sender, bool isRunning);
