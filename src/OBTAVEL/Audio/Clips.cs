/*
 * The clips the scripts play by name, shipped as blank placeholders (name and length in seconds);
 * the game's start puts them into Resources.
 */
using UnityEngine;

namespace OBTAVEL.Audio {
	public static class Clips {
		static readonly (string name, float length)[] list = {
			("kidsShortLaughter", 1.5f),
			("CheckoutBeep", 1f),
			("GoodHitsTheTrolley", 1f),
			("dp - It's too late the shop will close soon", 2.5f),
			("pp - I can manage for 5 minutes", 2f),
			("dp - This shop is closing now", 2f),
			("pp - Excellent", 1f),
			("dp - Well done", 1f),
			("mp - Excellent", 1f),
			("pp - back with the shopping", 2f),
			("pp - Mom, look what we have bought", 2f),
			("dp - Hippo Pepa and her Dad bought carnival costumes", 3f),
			("dp - Hippo Dad went with Pepa and Jee to buy carnival costumes", 3f)
		};

		[AwakeStatic(true)]
		static void Register() {
			foreach (var clip in list) {
				Resources.Register(clip.name, AudioClip.Create(clip.name, (int)(clip.length * 44100), 1, 44100, false));
			}
		}
	}
}
