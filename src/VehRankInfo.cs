/// <summary>
/// Plain data for one rank entry: a user flag, a display name defaulting to "name", and the rank.
/// </summary>
public class VehRankInfo {
	public bool isUser;
	public string name="name";
	public int rank;
}
