using UnityEngine;

/// <summary>
/// Holds every sprite the match scripts show. Filled in Awake, since players, keepers
/// and line referees look it up in their own Awake and read the arrays later.
/// </summary>
public class SpriteManager : MonoBehaviour
{
	//frame counts, as the scripts index them
	private const int teams = 2;
	private const int skinHairs = 4;			//Nation.GetSkinHairID returns 0..3
	private const int playerFrames = 48;		//running 0..23, throw-in 24..31, sliding 32..39, falling 40..47
	private const int ballFrames = 7;			//Ball.ChangeFrames cycles 0..6
	private const int keeperFrames = 24;		//8 directions x 3 running frames
	private const int keeperDiveFrames = 15;	//diving frames up to 14
	private const int penaltyFrames = 3;		//0 not taken, 1 missed, 2 scored
	private const int refFrames = 10;			//running 0..5, flagging 6..9
	private const int starFrames = 5;			//team skill 1..5
	
	public Sprite arrow, ballShadow;
	public Sprite[] ballHorizontal, ballVertical;
	public Sprite[] keeperNormalSprites0, keeperNormalSprites1, keeperSprites0, keeperSprites1, penalties, refSprites, stars;
	
	/// <summary>
	/// Player frames by team, skin/hair id and frame.
	/// </summary>
	public Sprite[,,] plrSprites;
	
	void Awake()
	{
		arrow = Resources.Load<Sprite>("arrow");
		ballShadow = Resources.Load<Sprite>("ballShadow");
		
		ballHorizontal = LoadSheet("ballHorizontal", ballFrames);
		ballVertical = LoadSheet("ballVertical", ballFrames);
		
		//0 white keeper skin, 1 the other
		keeperNormalSprites0 = LoadSheet("keeper0", keeperFrames);
		keeperNormalSprites1 = LoadSheet("keeper1", keeperFrames);
		keeperSprites0 = LoadSheet("keeperDive0", keeperDiveFrames);
		keeperSprites1 = LoadSheet("keeperDive1", keeperDiveFrames);
		
		penalties = LoadSheet("penalties", penaltyFrames);
		refSprites = LoadSheet("referee", refFrames);
		stars = LoadSheet("stars", starFrames);
		
		plrSprites = new Sprite[teams, skinHairs, playerFrames];
		for(int t = 0; t < teams; t++)
		{
			for(int s = 0; s < skinHairs; s++)
			{
				Sprite[] sheet = LoadSheet("players" + t + "_" + s, playerFrames);
				for(int f = 0; f < playerFrames; f++)
					plrSprites[t, s, f] = sheet[f];
			}
		}
	}
	
	/// <summary>
	/// Loads a sprite sheet into an array of the given size.
	/// </summary>
	private Sprite[] LoadSheet(string sheetName, int count)
	{
		Sprite[] all = Resources.LoadAll<Sprite>(sheetName);
		Sprite[] sprites = new Sprite[count];
		
		for(int i = 0; i < count && i < all.Length; i++)
			sprites[i] = all[i];
		
		return sprites;
	}
}
