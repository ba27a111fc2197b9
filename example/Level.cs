using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out what the game's scene would hold: the managers, the score, the player under its mover,
/// the guide Actor that the player should keep near, and two obstacle Actors.
/// </summary>
public static class Level
{
	static GameObject pathPrefab;

	/// <summary>Every level index has this layout.</summary>
	public static void Build( int index )
	{
		// A prefab is an asset, not a scene object, so it outlives level loads.
		if( pathPrefab == null )
		{
			pathPrefab = new GameObject( "Path" );
			Object.DontDestroyOnLoad( pathPrefab );
		}

		var manager = new GameObject( "VarMan" );
		manager.AddComponent<Audio>();
		var vars = manager.AddComponent<VarMan>();
		vars.track = manager.GetComponent<AudioSource>();
		vars.pathPrefab = pathPrefab;
		vars.runningTexture = new Texture();
		vars.stunnedTexture = new Texture();

		new GameObject( "KeyboardMan" ).AddComponent<KeyboardMan>();
		new GameObject( "PatternMan" ).AddComponent<PatternMan>();
		new GameObject( "AudioMan" ).AddComponent<AudioMan>();

		var score = new GameObject( "ScoreMan" );
		score.AddComponent<ScoreMan>().scoreText = score.AddComponent<Text>();

		var mover = new GameObject( "PlayerMover" );
		var player = new GameObject( "Player" );
		player.transform.parent = mover.transform;
		mover.transform.position = new Vector3( 5f, 2f );
		player.AddComponent<Rigidbody>();
		player.AddComponent<Renderer>();
		player.AddComponent<AnimateTiledTexture>();
		vars.player = player.AddComponent<Player>();

		var left = MovementDir.left;
		var right = MovementDir.right;
		var up = MovementDir.up;
		var down = MovementDir.down;
		vars.playerPath = AddActor( "Guide", new Vector3( 5f, 4f ), false, left, left, right, right ).gameObject;
		AddActor( "Obstacle 1", new Vector3( 1f, 6f ), true, right, right, right, right, right, right, left, left, left, left, left, left );
		AddActor( "Obstacle 2", new Vector3( 9f, 9f ), true, down, down, down, down, up, up, up, up );
	}

	static Actor AddActor( string name, Vector3 position, bool body, params MovementDir[] pattern )
	{
		var go = new GameObject( name );
		go.transform.position = position;
		if( body ) go.AddComponent<Rigidbody>();
		go.AddComponent<Renderer>();
		var actor = go.AddComponent<Actor>();
		actor.pattern = new List<MovementDir>( pattern );
		return actor;
	}
}
