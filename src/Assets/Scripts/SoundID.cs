/// <summary>
/// Sound ids for SoundManager.PlaySound
/// </summary>
public static class SoundID
{
	public const int CROWD = 0;				//crowd loop, from the match start
	public const int WHISTLE_END = 1;		//end of period and of penalties
	public const int KEEPER_POWERSAVE = 2;	//keeper saves a penalty
	public const int WHISTLE_PERIOD = 3;	//end of period
	public const int GOAL = 4;
	public const int HORN = 5;				//crowd horn, now and then
	public const int KICK = 9;				//ball hits post or bar
	public const int WHISTLE = 10;			//kick-off, offside
}
