/*
 * Holds one team's names, AI skill, formation, skin preset and division, plus two kits indexed by
 * homeAway (0 or 1). Kits are filled through either SetColors overload, and GetSkinHairID picks a
 * skin/hair ID from the team's preset.
 */
using System;
using UnityEngine;

public class Nation {

	public enum SkinPreset { WHITE, SCANDINAVIA, SOUTHAMERICA, ASIA, ALL };
	
	public string longname;
	public string shortname;
	public int AISkill = 0;

	public Formations formation;
	/// <summary>
	/// The first index is the kit (homeAway) and the second is the base shirt colour (0) or the
	/// second shirt colour (1).
	/// </summary>
	public Color[,] shirtColor = new Color[2,2];
	public Color[] shortColor = new Color[2];
	public Color[] socksColor = new Color[2];
	public byte[] shirtType = new byte[2];

	public SkinPreset skinPreset;
	public bool isWorldCupTeam;
	
	public byte division;

	public Nation(string longname, string shortname, int AISkill, Formations formation, SkinPreset skinPreset, bool isWorldCupTeam, byte division){
		this.longname = longname;
		this.shortname = shortname;
		this.AISkill = AISkill;
		this.formation = formation;
		this.skinPreset = skinPreset;
		this.isWorldCupTeam = isWorldCupTeam;
		this.division = division;
	}

	public void SetColors(int homeAway, Color shirtColor0, Color shortColor, Color socksColor){
		shirtColor[homeAway, 0] = shirtColor0;
		shirtColor[homeAway, 1] = new Color(0, 0, 0); //ZWARTE VLAKKEN (strepen en halve shirts)

		this.shortColor[homeAway] = shortColor;
		this.socksColor[homeAway] = socksColor;
		this.shirtType[homeAway] = 0;
	}

	/// <summary>
	/// The two-colour overload stores the given second shirt colour and shirt type, where the other
	/// overload forces black and type 0.
	/// </summary>
	public void SetColors(int homeAway, Color shirtColor0, Color shirtColor1, Color shortColor, Color socksColor, byte shirtType){
		shirtColor[homeAway, 0] = shirtColor0;
		shirtColor[homeAway, 1] = shirtColor1;

		this.shortColor[homeAway] = shortColor;
		this.socksColor[homeAway] = socksColor;
		this.shirtType[homeAway] = shirtType;
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its max, so SCANDINAVIA gives 1 to 3, SOUTHAMERICA 0
	/// to 1 and ALL 0 to 3; ASIA always gives 1, and WHITE or any other value gives 0.
	/// </summary>
	public byte GetSkinHairID(){
		if(skinPreset == SkinPreset.WHITE)
			return 0;
		else if(skinPreset == SkinPreset.SCANDINAVIA)
			return (byte)UnityEngine.Random.Range(1, 4);
		else if(skinPreset == SkinPreset.SOUTHAMERICA)
			return (byte)UnityEngine.Random.Range(0, 2);
		else if(skinPreset == SkinPreset.ASIA)
			return 1;
		else if(skinPreset == SkinPreset.ALL)
			return (byte)UnityEngine.Random.Range(0, 4);
		else 
			return 0;
	}
}
