/// <summary>
/// Static event raised after FullActions flags are written, so objects gated on them re-check.
/// </summary>
public class EventManager {

	public delegate void UpdateIdHandler();
	public static event UpdateIdHandler updateId;
	public void UpdateIvent(){

		if (updateId != null) {

				updateId();
		}
	}

}
