/// <summary>
/// Serializable record pairing a scene name and ad type with useIt.
/// </summary>
[System.Serializable]
public class SelectiveAdSequence {
	public int useIt;
	public string sceneName;
	public AdTypes adType;
}
