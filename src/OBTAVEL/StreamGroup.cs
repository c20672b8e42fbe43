/*
 * The stream groups a sound is played in; each has its own settings in AudioController.
 */
namespace OBTAVEL {
	public enum StreamGroup {
		FX,
		VOICE,
		MUSIC
	}
}
