/// <summary>
/// Holds shared enums for actions, levels, dress targets, item types and positions; Level.first is
/// another name for Easy.
/// </summary>
public static class C_Enums {

	public enum Action { Idle, Jump, Run, Down, Joy, Talk, Walk, Stay, Waving, Sit, SitTalk }

	public enum Level { Easy, Hard, first = Easy }

	public enum Type { OnPeppa, OnList }

	public enum Suits { }

	public enum typeItems { headdress, body, boots, hand }

	public enum typePos { top, bottom }

	public enum topItems { bar1, bar2, bar3, bar4, bar5 }
}
