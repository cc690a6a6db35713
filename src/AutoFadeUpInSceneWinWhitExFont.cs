/// <summary>
/// Fades a window in like AutoFadeUpInSceneWindow, its sprite fonts included.
/// </summary>
public class AutoFadeUpInSceneWinWhitExFont : AutoFadeUpInSceneWindow
{
	void Awake()
	{
		withFonts = true;
	}
}
