/*
 * Drives game scenes through the shared test helpers and checks gameplay rules: how the spawn
 * interval decays, how often growls come, when the best score is replaced, which sprite suffix a
 * screen size picks, that a repeat tap on a dying troll scores nothing, and that the back key
 * pauses and resumes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void TheSpawnIntervalShrinksEachSecondDownToItsFloor()
	{
		Load( "GameScene" );
		Gameplay.lives = int.MaxValue;
		// The interval is private, so it is read by reflection, and the name string must match the
		// field.
		FieldInfo interval = typeof( GameplayController ).GetField( "currentCreationInterval", BindingFlags.Instance | BindingFlags.NonPublic );
		Run( 10.5f );
		// Ten whole seconds have passed, giving 0.45 × 0.9945^10 ≈ 0.4259, compared to four
		// decimal places.
		Assert.Equal( 0.45 * Math.Pow( 0.9945, 10 ), (float)interval.GetValue( Gameplay ), 4 );
		Run( 140 );
		// By 150.5 s the curve gives about 0.197, which is below the floor, so the interval holds
		// at 0.2.
		Assert.Equal( 0.2f, (float)interval.GetValue( Gameplay ) );
	}

	[Fact]
	public void AGrowlFollowsEveryTwoToEightSpawns()
	{
		Load( "GameScene" );
		Gameplay.lives = int.MaxValue;
		HashSet<GameObject> spawned = new HashSet<GameObject>();
		List<int> gaps = new List<int>();
		int spawnsSinceGrowl = 0;
		// 1800 frames of 1/30 s each make 60 s of play.
		for( int frame = 0; frame < 60 * 30; frame++ )
		{
			// Only the text printed during this frame is searched for a growl.
			int printed = Printed.Length;
			Run( 1 / 30f );
			// HashSet.Add is true only for a troll not seen before, so each spawn counts once.
			foreach( GameObject troll in Trolls ) if( spawned.Add( troll ) ) spawnsSinceGrowl++;
			if( Printed.Substring( printed ).Contains( "troll_growl_" ) )
			{
				gaps.Add( spawnsSinceGrowl );
				spawnsSinceGrowl = 0;
			}
		}
		Assert.Equal( 2, gaps[ 0 ] );
		Assert.All( gaps, gap => Assert.InRange( gap, 2, 8 ) );
		// At least one gap above 2 shows that the gap varies.
		Assert.Contains( gaps, gap => gap > 2 );
	}

	[Fact]
	public void OnlyAStrictlyHigherScoreReplacesTheBest()
	{
		StoredPreferences.sharedInstance.BestScore = 3;
		// The best score starts at 3, so a tie leaves it at 3 and 4 replaces it.
		foreach( int scores in new[] { 3, 4 } )
		{
			Load( "GameScene" );
			Gameplay.scores = scores;
			Gameplay.lives = 1;
			PlayUntilGameOver();
			Assert.Equal( scores, StoredPreferences.sharedInstance.LastScore );
			Assert.Equal( scores, StoredPreferences.sharedInstance.BestScore );
		}
	}

	/// <summary>
	/// The shorter side picks the suffix: up to 320 gives PS, up to 640 gives PH, up to 768 gives
	/// TS, and above that gives TH.
	/// </summary>
	[Theory]
	[InlineData( 480, 320, "PS" )]
	[InlineData( 480, 321, "PH" )]
	[InlineData( 1136, 640, "PH" )]
	[InlineData( 1136, 641, "TS" )]
	[InlineData( 768, 1024, "TS" )]
	[InlineData( 1366, 769, "TH" )]
	public void TheSpriteSuffixFollowsTheShorterScreenSide( int width, int height, string suffix )
	{
		Screen.width = width;
		Screen.height = height;
		Load( "MenuScene" );
		Assert.Equal( "Images/Menu/menu_background_" + suffix, backgroundSprite() );
	}

	[Fact]
	public void ASecondTapOnADyingTrollScoresNothing()
	{
		GameObject troll = StartGameWithATroll();
		Tap( troll );
		Tap( troll );
		Assert.Equal( 1, Gameplay.scores );
		// Splitting yields two pieces only when the smash was printed exactly once.
		Assert.Equal( 2, Printed.Split( "troll_smash" ).Length );
	}

	[Fact]
	public void TheBackKeyPausesAndResumesTheGame()
	{
		Load( "GameScene" );
		Back();
		Assert.Equal( 0, Time.timeScale );
		Assert.True( Shows( "Images/Gameplay/gamefield_resume_button_off" ) );
		Back();
		Assert.Equal( 1, Time.timeScale );
		Assert.True( Shows( "Images/Gameplay/gamefield_pause_button_off" ) );
	}
}
