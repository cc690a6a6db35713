[global::System.Serializable]
public class LangDemoJS : global::UnityEngine.MonoBehaviour {
    /// <summary>
    /// Unity never calls Main itself; it runs only when other code invokes it.
    /// </summary>
    public virtual void Main() {
    }
}
