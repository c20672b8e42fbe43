/*
 * The game's scenes; SceneLoaderBase loads each by its scene name (MainMenu is "main_menu").
 */
namespace OBTAVEL {
	public enum Scenes {
		startup,
		MainMenu,
		LivingRoom,
		ride_to_shop,
		shop_inside,
		cashbox,
		ride_from_shop,
		LivingRoom2,
		Final
	}
}
