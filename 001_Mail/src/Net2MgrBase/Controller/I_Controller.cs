/*
 * Contract for a controller that can initialise, activate and deactivate, report whether it is
 * valid or changed, write its settings, and raise validity-change events.
 */
using System.Windows.Forms;

namespace Net2MgrBase.Controller;

public interface I_Controller {
    void Init();
    void Activate();
    void DeActivate();
    bool IsValid();
    bool IsChanged();
    void WriteSettings();
    bool MustBeConcealed { get; set; }
    event BoolValueChangeHandler OnValidityChanged;

  }
