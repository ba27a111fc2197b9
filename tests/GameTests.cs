/*
 * Each test builds level 0 on a cleared engine, drives it with Run and checks the game's state
 * through the behaviours the build made. New behaviours get Awake and Start only in the next
 * Engine.Step, so most tests run one frame before reading them. A key given to Engine.Release is
 * seen by Input only during the next Step, so a Release is always followed by Run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example's level through the stand-in's frames. The engine is static, so the tests
/// share one class and run one at a time.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// Clear also destroys kept objects, so Level.Build finds its cached prefab equal to null
		// and makes a new one; levelBuilder is set again so Application.LoadLevel rebuilds through
		// Level.Build.
		Engine.Clear();
		Engine.levelBuilder = Level.Build;
		Level.Build( 0 );
	}

	/// <summary>
	/// Uses the host's step of 1/60 s, so 60 frames are one second of game time and 30 are half a
	/// second.
	/// </summary>
	static void Run( int frames )
	{
		for( int f = 0; f < frames; f++ ) Engine.Step( 1f / 60f );
	}

	[Fact]
	public void Start_wakes_the_managers_and_plays_the_music()
	{
		// The three-decimal precision absorbs the rounding of sixty 1/60 s steps summing to one
		// second.
		Run( 60 );
		Assert.Same( Object.FindObjectOfType<VarMan>(), VarMan.i );
		Assert.Same( Object.FindObjectOfType<KeyboardMan>(), KeyboardMan.i );
		Assert.Same( Object.FindObjectOfType<PatternMan>(), PatternMan.i );
		Assert.True( VarMan.i.track.isPlaying );
		Assert.Equal( 1f, Object.FindObjectOfType<AudioMan>().elapsed, 3 );
	}

	[Fact]
	public void A_key_steps_the_player_one_cell_a_key_mid_move_adds_one_and_the_opposite_goes_back()
	{
		Run( 1 );
		var player = VarMan.i.player;
		var start = player.transform.localPosition;
		Engine.Release( "a" );
		Run( 40 );
		Assert.Equal( Player.State.idle, player.state );
		// Forty frames leave the single move time to end, so the player must be idle one cell left
		// of its start.
		Assert.Equal( start + new Vector3( -1f, 0f ), player.transform.localPosition );
		Engine.Release( "a" );
		Run( 10 );
		Engine.Release( "a" );
		Run( 60 );
		// The second key arrives 10 frames into a move; the test expects it to add one more cell
		// rather than be dropped, giving -3 in all.
		Assert.Equal( start + new Vector3( -3f, 0f ), player.transform.localPosition );

		Engine.Release( "a" );
		Run( 15 );
		Engine.Release( "d" );
		// The cap of 60 frames stops the loop if the player never returns to idle, and InRange
		// then fails.
		var frames = 0;
		do
		{
			Run( 1 );
			frames++;
		} while( player.state != Player.State.idle && frames < 60 );
		// Half a move went by, so the way back takes about as long: not at once, not a whole move.
		Assert.InRange( frames, 12, 20 );
		Assert.Equal( start + new Vector3( -3f, 0f ), player.transform.localPosition );
	}

	[Fact]
	public void Movers_scroll_and_wrap_past_the_top_but_not_after_a_loss()
	{
		Run( 1 );
		var mover = VarMan.i.player.verticalMover.transform;
		var guideMover = VarMan.i.playerPath.GetComponent<Actor>().verticalMover.transform;
		var y = mover.position.y;
		var guideY = guideMover.position.y;
		Run( 30 );
		// The expected rise of half of verticalSpeed after 30 frames means the speed is in units
		// per second.
		Assert.Equal( y + VarMan.i.verticalSpeed * 0.5f, mover.position.y, 3 );
		Assert.Equal( guideY + VarMan.i.verticalSpeed * 0.5f, guideMover.position.y, 3 );

		// Just under y 10, one frame must carry the mover over the top and wrap it into 0 to 1;
		// once gameOver is set, the same start must end above 10.
		mover.position = new Vector3( 5f, 9.99f );
		Run( 1 );
		Assert.InRange( mover.position.y, 0f, 1f );

		VarMan.i.gameOver = true;
		mover.position = new Vector3( 5f, 9.99f );
		Run( 1 );
		Assert.True( mover.position.y > 10f );
	}

	[Fact]
	public void An_actor_tweens_its_path_one_cell_per_pattern_entry_and_loops()
	{
		Run( 1 );
		var guide = VarMan.i.playerPath.GetComponent<Actor>();
		// Traced from x 5 with left, left, right, right: 4, 3, 4, 5, then 4, 3 again, showing the
		// pattern loops after its fourth entry.
		var targets = new List<float> { guide.targetPos.x };
		for( int f = 0; f < 170; f++ )
		{
			var target = guide.targetPos;
			Run( 1 );
			if( guide.targetPos == target ) continue;
			// Each step ends exactly on its cell before the next one starts.
			Assert.Equal( target, guide.path.transform.localPosition );
			targets.Add( guide.targetPos.x );
		}
		// The guide starts at x 5 with the pattern left, left, right, right.
		Assert.Equal( new[] { 4f, 3f, 4f, 5f, 4f, 3f }, targets );
		// By the end the guide itself has caught up with its path to within 0.2 units.
		Assert.True( Vector3.Distance( guide.path.transform.position, guide.transform.position ) < 0.2f );
	}

	[Fact]
	public void A_touched_actor_is_stunned_and_pushed_away_then_returns_to_its_path()
	{
		Run( 1 );
		var obstacle = GameObject.Find( "Obstacle 1" ).GetComponent<Actor>();
		var mover = VarMan.i.player.verticalMover.transform;
		// Half a unit left of the obstacle is inside Engine's 1-unit contact range, so the next
		// frame sends OnCollisionEnter with the obstacle's normal pointing along +x, the way its
		// push is expected to go.
		mover.position = obstacle.transform.position - new Vector3( 0.5f, 0f );
		Run( 1 );
		Assert.Equal( Actor.State.stunned, obstacle.state );
		Assert.Same( VarMan.i.stunnedTexture, obstacle.GetComponent<Renderer>().material.mainTexture );
		Assert.True( obstacle.GetComponent<Rigidbody>().velocity.x > 0f );

		// The player moves far away so no new contact occurs, and the raised returnPathSpeed lets
		// the obstacle stop, go back to running, and reach its path within the frames run.
		mover.position = new Vector3( 0.5f, 1f );
		VarMan.i.returnPathSpeed = 20f;
		Run( 60 );
		Assert.Equal( Actor.State.outPath, obstacle.state );
		Assert.Equal( Vector3.zero, obstacle.GetComponent<Rigidbody>().velocity );
		Assert.Same( VarMan.i.runningTexture, obstacle.GetComponent<Renderer>().material.mainTexture );
		Run( 30 );
		Assert.Equal( Actor.State.onPath, obstacle.state );
	}

	[Fact]
	public void A_win_and_a_loss_show_their_messages_and_change_the_speeds()
	{
		var score = Object.FindObjectOfType<ScoreMan>();
		// With scoreMax at 1 the win comes within the first second of play.
		score.scoreMax = 1f;
		Run( 60 );
		Assert.Equal( ":))  Press 'Space' to win again!", score.scoreText.text );
		Assert.True( VarMan.i.gameOver && VarMan.i.gameWin );
		Assert.Equal( ( 4f, 0.25f, 2f ), ( VarMan.i.verticalSpeed, VarMan.i.freeMoveTime, VarMan.i.track.pitch ) );
		Assert.True( Vector3.Distance( VarMan.i.playerPath.transform.position, VarMan.i.player.transform.position ) < 0.2f );

		// A second game on a fresh engine; optimumDistance 0 and scoreMin -1 are what drive this
		// one to a loss.
		Engine.Clear();
		Level.Build( 0 );
		score = Object.FindObjectOfType<ScoreMan>();
		score.optimumDistance = 0f;
		score.scoreMin = -1f;
		Run( 60 );
		Assert.Equal( ":(  Press 'Space' to try again!", score.scoreText.text );
		Assert.True( VarMan.i.gameOver && !VarMan.i.gameWin );
		Assert.Equal( ( 0.8f, 1f, 0.5f ), ( VarMan.i.verticalSpeed, VarMan.i.freeMoveTime, VarMan.i.track.pitch ) );
	}

	[Fact]
	public void After_a_win_R_loads_a_level_that_plays_with_the_kept_speeds()
	{
		var vars = VarMan.i;
		Object.FindObjectOfType<ScoreMan>().scoreMax = 1f;
		Run( 60 );
		var oldPlayer = vars.player;
		Engine.Release( "r" );
		// In the first frame R is released and the load runs at the frame's end; the second frame
		// wakes and starts the new level's behaviours.
		Run( 2 );
		// The overloaded == makes the destroyed old player equal to null, and VarMan.i is still
		// the first VarMan, so the speeds the win set carry over.
		Assert.True( oldPlayer == null );
		Assert.Same( vars, VarMan.i );
		Assert.Equal( 4f, vars.verticalSpeed );

		var player = Object.FindObjectOfType<Player>();
		var start = player.transform.localPosition;
		Engine.Release( "d" );
		Run( 30 );
		Assert.Equal( start + new Vector3( 1f, 0f ), player.transform.localPosition );
		Assert.InRange( float.Parse( Object.FindObjectOfType<ScoreMan>().scoreText.text ), 0f, 3f );
	}

	[Fact]
	public void The_texture_sheet_steps_its_offset()
	{
		// With the random start off, the first tile and the order of offsets are fixed.
		VarMan.i.randomStartIndex = false;
		Run( 1 );
		var sheet = VarMan.i.player.GetComponent<AnimateTiledTexture>();
		var material = sheet.GetComponent<Renderer>().sharedMaterial;
		// A scale of 0.5 by 0.5 means the sheet is 2 x 2 tiles.
		Assert.Equal( new Vector2( 0.5f, 0.5f ), material.mainTextureScale );
		var offsets = new HashSet<Vector2>();
		for( int f = 0; f < 30; f++ )
		{
			Run( 1 );
			offsets.Add( material.mainTextureOffset );
		}
		// Every frame of the 2 x 2 sheet in turn, the first one, (0, 0), included.
		Assert.Equal( new HashSet<Vector2> { new Vector2( 0.5f, 0f ), new Vector2( 0f, 0.5f ), new Vector2( 0.5f, 0.5f ), Vector2.zero }, offsets );
		sheet.RestartAnimation();
		Assert.Equal( new Vector2( 0.5f, 0f ), material.mainTextureOffset );
	}

	[Fact]
	public void Play_plays_the_audio_source()
	{
		// Play is called without any Engine.Step, so Awake and Start of Audio have not run yet.
		var audio = new GameObject( "Music" ).AddComponent<Audio>();
		audio.Play();
		Assert.True( audio.GetComponent<AudioSource>().isPlaying );
	}
}
