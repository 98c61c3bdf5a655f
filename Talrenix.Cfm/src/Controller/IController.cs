namespace Talrenix.Cfm.Controller
{
    /// <summary>A settings page: the control showing it exposes the controller that binds it to the settings.</summary>
    public interface IController
    {
        ControllerBase Controller { get; }
    }
}
