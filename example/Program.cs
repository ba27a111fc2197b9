// The host's part: builds level 0, then runs 60 frames a second in real time, releasing each
// character typed on standard input (a, d, w, s, r, space) in the next frame, until the input ends.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

Engine.levelBuilder = Level.Build;
Level.Build( 0 );

var typed = new ConcurrentQueue<char>();
var reader = new Thread( () =>
{
	int c;
	while( ( c = System.Console.In.Read() ) >= 0 ) typed.Enqueue( (char)c );
} ) { IsBackground = true };
reader.Start();

var clock = Stopwatch.StartNew();
for( long frame = 1; reader.IsAlive || !typed.IsEmpty; frame++ )
{
	if( typed.TryDequeue( out var key ) ) Engine.Release( key == ' ' ? "space" : key.ToString() );
	Engine.Step( 1f / 60f );
	var wait = frame * 1000 / 60 - clock.ElapsedMilliseconds;
	if( wait > 0 ) Thread.Sleep( (int)wait );
}
