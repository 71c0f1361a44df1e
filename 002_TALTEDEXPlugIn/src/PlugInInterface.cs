using System;

namespace TALTEDEX.PlugIn
{
  public class PauseBackgroundCommunicationEventArgs : EventArgs
  {
    public bool Pause { set; get; }

    public PauseBackgroundCommunicationEventArgs(bool Pause)
    {
      this.Pause = Pause;
    }
  }


  /// <summary>
  /// Interface for Taltedex PlugIns
  /// </summary>
  public interface IPlugInInterface
  {
    /// <summary>
    /// Returns the name of the plugin
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Returns the description of the plugin
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Returns the author of the plugin
    /// </summary>
    string Author { get; }

    /// <summary>
    /// Returns the version of the plugin
    /// </summary>
    string Version { get; }

    /// <summary>
    /// Allow multiple instances of the plugin
    /// </summary>
    bool MultipleInstancesAllowed { get; }

    /// <summary>
	  /// Returns the icon of the plugin.
    /// The icon has to be casted to the icon type used by the gui libary
	  /// </summary>
    object GetIcon();

    /// <summary>
    /// Brings the plugin to front
    /// </summary>
    void BringToFront();

    /// <summary>
    /// Initializes the plugin
    /// </summary>
    /// <param name="Interface">Interface to Valloxnet Framework</param>
    /// <param name="CmdHandler">Command Event handler for sending commands</param>
    void Initialize(Interface.TALTEDEXParaInterface Interface, EventHandler CmdHandler);

    /// <summary>
    /// Raise PlugInClosed() if ready
    /// </summary>
    void CloseRequest();


    /// <summary>
    /// Dispose Resources of the plugin
    /// </summary>
    void Dispose();

    /// <summary>
    /// To provide direct communication the plugIn can disable the background communication
    /// </summary>
    /// <param name="Pause">Disables the background communication with the Evsario device</param>
    void PauseCommunication(bool Pause);

    /// <summary>
    /// Event: Signals that the plugin closed
    /// Set in main, must be called in plugin if CloseRequest is executed and the plugin is ready to close
    /// </summary>
    event EventHandler PlugInClosed;

    /// <summary>
    /// Event: Signals that the plugin wants to suspend the background communication with the Evsario device
    /// </summary>
    event EventHandler PauseOtherBackgroundCommunication;
  }
}
