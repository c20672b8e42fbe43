using OBTAVEL;

public static class GameSettings {

	// Music on/off is the MUSIC group's mute, which AudioController keeps.
	public static void EnableMusic(bool enable) {
		AudioController.GetGroup(StreamGroup.MUSIC).Mute(!enable);
	}
}
