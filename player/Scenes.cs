using UnityEngine;


/// <summary>
/// The game's three scenes and the troll prefab, built in code in place of the engine's scene files,
/// with the values that the scenes set on their objects.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene( "MenuScene", () =>
		{
			new GameObject( "Menu" ).AddComponent<MenuController>();
			addBackground( "Images/Menu/menu_background" );
		} );
		Engine.RegisterScene( "GameScene", () =>
		{
			GameObject gameplay = new GameObject( "Gameplay" );
			gameplay.AddComponent<GameplayController>().lives = 3;
			// Lies below the visible world (y -1 to 1) and is wider than any screen, so trolls
			// enter it as they leave the screen and no tap reaches it.
			BoxCollider2D bottom = gameplay.AddComponent<BoxCollider2D>();
			bottom.isTrigger = true;
			bottom.size = new Vector2( 100, 1 );
			bottom.offset = new Vector2( 0, -1.75f );
			for( int i = 0; i < GameplayConstants.enemyTrollGrowlSoundsNumber; i++ ) addSound( gameplay, "troll_growl_" + i );
			addBackground( "Images/Gameplay/gamefield_background" );
		} );
		Engine.RegisterScene( "GameOverScene", () =>
		{
			new GameObject( "GameOver" ).AddComponent<GameOverController>();
			addBackground( "Images/GameOver/game_over_background" );
		} );

		GameObject troll = new GameObject( "GameEnemyTrollPrefab" );
		troll.AddComponent<SpriteRenderer>();
		troll.AddComponent<BoxCollider2D>().size = new Vector2( 0.3f, 0.4f );
		troll.AddComponent<Animator>();
		addSound( troll, "troll_smash" );
		addSound( troll, "troll_pass" );
		troll.AddComponent<GameEnemyTrollController>();
		Engine.RegisterResource( "Prefabs/GameEnemyTrollPrefab", troll );
	}

	private static void addBackground( string bareSpritePath )
	{
		GameObject background = new GameObject( "Background" );
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<SpriteRendererSpritePicker>().bareSpritePath = bareSpritePath;
	}

	private static void addSound( GameObject obj, string clipName )
	{
		obj.AddComponent<AudioSource>().clip = new AudioClip { name = clipName };
	}
}
