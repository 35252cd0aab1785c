namespace Framework
{
    /// <summary>
    /// A measurement plug-in: Models.StartPlugIn creates the first class of the plug-in DLL that
    /// implements this, then calls CreatePlugIn; Models.StopPlugIn calls FinishPlugin.
    /// </summary>
    public interface PlugInInterface
    {
        void CreatePlugIn();
        void FinishPlugin();
    }
}
