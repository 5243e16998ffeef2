// Plays Android's part: creates the launcher activity and drives its lifecycle; the game runs until its window closes.
new AlreNix.Activity1().Launch();
