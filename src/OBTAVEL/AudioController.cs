/*
 * The game's audio controller: the component that holds the playing AudioSources on the kept
 * service object; the calls are AudioControllerBase's.
 */
namespace OBTAVEL {
	public class AudioController : Audio.AudioControllerBase {
	}
}
