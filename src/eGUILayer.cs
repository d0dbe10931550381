/// <summary>
/// Declares two layers on one line: GUI is 0 and OFFGUI is 1.
/// </summary>
public enum eGUILayer
{
    GUI,OFFGUI
}
