/*
 * Contract for checking whether a service is installed or running, starting and stopping it, and
 * initialising, detecting and configuring a web server.
 */
namespace Net2MgrBase.Controller;
public interface I_ServiceControl
{
    bool IsServiceInstalled();
    bool IsServiceRunning();
    void StartService();
    void StopService();
    string GetFriendlyName();
    bool InitializeWebServer();
    bool IsWebServerInstalled();
    bool GetWebServerConfiguration();
}
