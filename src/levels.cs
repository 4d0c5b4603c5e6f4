/*
 * Gathers per-level settings for eighteen levels, numbered 0 through 17, from public fields that
 * Unity serializes and shows in the Inspector under one header per level. In Awake it copies them
 * into the _levels array of levelstruct values, so other code can look up a level's settings by
 * index instead of by field name. The LevelN fields are where values are set, and _levels is what
 * runtime code reads. The copy runs once, so changes to a LevelN field after Awake do not reach
 * _levels. Code that reads _levels must run after this component's Awake, for example in Start or
 * later, or the array is not yet filled.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, the class has to be attached to an active GameObject for Unity to call Awake
/// and build _levels. Other scripts reach the data through a reference to this component, then
/// index _levels by level number.
/// </summary>
public class levels : MonoBehaviour {

	//************************LEVEL0*********************
	[Header("Level 0 parameters")]
	public int totalWindowsLevel0;
	/// <summary>
	/// Every level block has the same layout: two int counts, one float, one string and a run of
	/// bool toggles. Unset ints and floats read as zero and unset bools as false, and those values
	/// are copied as they are into the struct.
	/// </summary>
	public int totalDressLevel0;
	/// <summary>
	/// Stored as a float, so fractional values set in the Inspector pass unchanged into
	/// levelstruct.timeOnAir.
	/// </summary>
	public float timeOnAirLevel0;
	/// <summary>
	/// Copied into the struct member spelled thingsGroup, so a text search for thingGroup finds
	/// only these Inspector fields and not the runtime member.
	/// </summary>
	public string thingGroupLevel0;
	public bool timeLimitModeLevel0;
	public bool randomFriendsModeLevel0;
	public bool randomThingsModeLevel0;
	public bool randomThingsLibraryModeLevel0;
	public bool badFlashLevel0;
	/// <summary>
	/// Copied into the struct member badMokey, which is spelled differently from this field;
	/// renaming one side needs the matching line in Awake changed as well.
	/// </summary>
	public bool badMonkeyLevel0;
	public bool hatsLevel0;
	public bool sunglassesLevel0;
	/// <summary>
	/// Copied into the struct member moustache; the two spellings carry the same value for a level.
	/// </summary>
	public bool mustacheLevel0;
	public bool bowtieLevel0;
	public bool diademLevel0;
	public bool noseLevel0;
	public bool wigLevel0;

	//************************LEVEL1*********************
	[Header("Level 1 parameters")]
	public int totalWindowsLevel1;
	/// <summary>
	/// Level 1 has the same layout as level 0 and ends up in _levels[1]. In every block the digit
	/// in the field names, not the block's position in the file, picks the array slot.
	/// </summary>
	public int totalDressLevel1;
	public float timeOnAirLevel1;
	public string thingGroupLevel1;
	public bool timeLimitModeLevel1;
	public bool randomFriendsModeLevel1;
	public bool randomThingsModeLevel1;
	public bool randomThingsLibraryModeLevel1;
	public bool badFlashLevel1;
	public bool badMonkeyLevel1;
	public bool hatsLevel1;
	public bool sunglassesLevel1;
	public bool mustacheLevel1;
	public bool bowtieLevel1;
	public bool diademLevel1;
	public bool noseLevel1;
	public bool wigLevel1;

	//************************LEVEL2*********************
	[Header("Level 2 parameters")]
	public int totalWindowsLevel2;
	/// <summary>
	/// Level 2 settings, copied by Awake into _levels[2].
	/// </summary>
	public int totalDressLevel2;
	public float timeOnAirLevel2;
	public string thingGroupLevel2;
	public bool timeLimitModeLevel2;
	public bool randomFriendsModeLevel2;
	public bool randomThingsModeLevel2;
	public bool randomThingsLibraryModeLevel2;
	public bool badFlashLevel2;
	public bool badMonkeyLevel2;
	public bool hatsLevel2;
	public bool sunglassesLevel2;
	public bool mustacheLevel2;
	public bool bowtieLevel2;
	public bool diademLevel2;
	public bool noseLevel2;
	public bool wigLevel2;

	//************************LEVEL3*********************
	[Header("Level 3 parameters")]
	public int totalWindowsLevel3;
	/// <summary>
	/// Level 3 settings, copied into _levels[3]. Like most levels, this block has no holes field,
	/// so _levels[3].holes stays false.
	/// </summary>
	public int totalDressLevel3;
	public float timeOnAirLevel3;
	public string thingGroupLevel3;
	public bool timeLimitModeLevel3;
	public bool randomFriendsModeLevel3;
	public bool randomThingsModeLevel3;
	public bool randomThingsLibraryModeLevel3;
	public bool badFlashLevel3;
	public bool badMonkeyLevel3;
	public bool hatsLevel3;
	public bool sunglassesLevel3;
	public bool mustacheLevel3;
	public bool bowtieLevel3;
	public bool diademLevel3;
	public bool noseLevel3;
	public bool wigLevel3;

	//************************LEVEL4*********************
	[Header("Level 4 parameters")]
	public int totalWindowsLevel4;
	/// <summary>
	/// Level 4 settings, copied into _levels[4].
	/// </summary>
	public int totalDressLevel4;
	public float timeOnAirLevel4;
	public string thingGroupLevel4;
	public bool timeLimitModeLevel4;
	public bool randomFriendsModeLevel4;
	public bool randomThingsModeLevel4;
	public bool randomThingsLibraryModeLevel4;
	public bool badFlashLevel4;
	public bool badMonkeyLevel4;
	public bool hatsLevel4;
	public bool sunglassesLevel4;
	public bool mustacheLevel4;
	public bool bowtieLevel4;
	public bool diademLevel4;
	public bool noseLevel4;
	public bool wigLevel4;

	//************************LEVEL5*********************
	[Header("Level 5 parameters")]
	public int totalWindowsLevel5;
	/// <summary>
	/// Level 5 settings, copied into _levels[5].
	/// </summary>
	public int totalDressLevel5;
	public float timeOnAirLevel5;
	public string thingGroupLevel5;
	public bool timeLimitModeLevel5;
	public bool randomFriendsModeLevel5;
	public bool randomThingsModeLevel5;
	public bool randomThingsLibraryModeLevel5;
	public bool badFlashLevel5;
	public bool badMonkeyLevel5;
	public bool hatsLevel5;
	public bool sunglassesLevel5;
	public bool mustacheLevel5;
	public bool bowtieLevel5;
	public bool diademLevel5;
	public bool noseLevel5;
	public bool wigLevel5;

	//************************LEVEL6*********************
	[Header("Level 6 parameters")]
	public int totalWindowsLevel6;
	/// <summary>
	/// Level 6 settings, copied into _levels[6].
	/// </summary>
	public int totalDressLevel6;
	public float timeOnAirLevel6;
	public string thingGroupLevel6;
	public bool timeLimitModeLevel6;
	public bool randomFriendsModeLevel6;
	public bool randomThingsModeLevel6;
	public bool randomThingsLibraryModeLevel6;
	public bool badFlashLevel6;
	public bool badMonkeyLevel6;
	public bool hatsLevel6;
	public bool sunglassesLevel6;
	public bool mustacheLevel6;
	public bool bowtieLevel6;
	public bool diademLevel6;
	public bool noseLevel6;
	public bool wigLevel6;

	//************************LEVEL7*********************
	[Header("Level 7 parameters")]
	public int totalWindowsLevel7;
	/// <summary>
	/// Level 7 settings, copied into _levels[7].
	/// </summary>
	public int totalDressLevel7;
	public float timeOnAirLevel7;
	public string thingGroupLevel7;
	public bool timeLimitModeLevel7;
	public bool randomFriendsModeLevel7;
	public bool randomThingsModeLevel7;
	public bool randomThingsLibraryModeLevel7;
	public bool badFlashLevel7;
	public bool badMonkeyLevel7;
	public bool hatsLevel7;
	public bool sunglassesLevel7;
	public bool mustacheLevel7;
	public bool bowtieLevel7;
	public bool diademLevel7;
	public bool noseLevel7;
	public bool wigLevel7;

	//************************LEVEL8*********************
	[Header("Level 8 parameters")]
	public int totalWindowsLevel8;
	/// <summary>
	/// Level 8 settings, copied into _levels[8].
	/// </summary>
	public int totalDressLevel8;
	public float timeOnAirLevel8;
	public string thingGroupLevel8;
	public bool timeLimitModeLevel8;
	public bool randomFriendsModeLevel8;
	public bool randomThingsModeLevel8;
	public bool randomThingsLibraryModeLevel8;
	public bool badFlashLevel8;
	public bool badMonkeyLevel8;
	public bool hatsLevel8;
	public bool sunglassesLevel8;
	public bool mustacheLevel8;
	public bool bowtieLevel8;
	public bool diademLevel8;
	public bool noseLevel8;
	public bool wigLevel8;

	//************************LEVEL9*********************
	[Header("Level 9 parameters")]
	public int totalWindowsLevel9;
	/// <summary>
	/// Level 9 settings, copied into _levels[9]. This is the first block that also carries a holes
	/// toggle.
	/// </summary>
	public int totalDressLevel9;
	public float timeOnAirLevel9;
	public string thingGroupLevel9;
	public bool timeLimitModeLevel9;
	public bool randomFriendsModeLevel9;
	public bool randomThingsModeLevel9;
	public bool randomThingsLibraryModeLevel9;
	public bool badFlashLevel9;
	public bool badMonkeyLevel9;
	public bool hatsLevel9;
	public bool sunglassesLevel9;
	public bool mustacheLevel9;
	public bool bowtieLevel9;
	public bool diademLevel9;
	public bool noseLevel9;
	public bool wigLevel9;
	/// <summary>
	/// Only levels 9, 12, 15 and 17 declare a holes field. For every other level Awake writes no
	/// holes value, so that entry's holes stays false.
	/// </summary>
	public bool holesLevel9;

	//************************LEVEL10*********************
	[Header("Level 10 parameters")]
	public int totalWindowsLevel10;
	/// <summary>
	/// Level 10 settings, copied into _levels[10]. It has no holes field, unlike level 9 just
	/// before it.
	/// </summary>
	public int totalDressLevel10;
	public float timeOnAirLevel10;
	public string thingGroupLevel10;
	public bool timeLimitModeLevel10;
	public bool randomFriendsModeLevel10;
	public bool randomThingsModeLevel10;
	public bool randomThingsLibraryModeLevel10;
	public bool badFlashLevel10;
	public bool badMonkeyLevel10;
	public bool hatsLevel10;
	public bool sunglassesLevel10;
	public bool mustacheLevel10;
	public bool bowtieLevel10;
	public bool diademLevel10;
	public bool noseLevel10;
	public bool wigLevel10;

	//************************LEVEL11*********************
	[Header("Level 11 parameters")]
	public int totalWindowsLevel11;
	/// <summary>
	/// Level 11 settings, copied into _levels[11].
	/// </summary>
	public int totalDressLevel11;
	public float timeOnAirLevel11;
	public string thingGroupLevel11;
	public bool timeLimitModeLevel11;
	public bool randomFriendsModeLevel11;
	public bool randomThingsModeLevel11;
	public bool randomThingsLibraryModeLevel11;
	public bool badFlashLevel11;
	public bool badMonkeyLevel11;
	public bool hatsLevel11;
	public bool sunglassesLevel11;
	public bool mustacheLevel11;
	public bool bowtieLevel11;
	public bool diademLevel11;
	public bool noseLevel11;
	public bool wigLevel11;

	//************************LEVEL12**********************
	[Header("Level 12 parameters")]
	public int totalWindowsLevel12;
	/// <summary>
	/// Level 12 settings, copied into _levels[12], including the holes toggle below.
	/// </summary>
	public int totalDressLevel12;
	public float timeOnAirLevel12;
	public string thingGroupLevel12;
	public bool timeLimitModeLevel12;
	public bool randomFriendsModeLevel12;
	public bool randomThingsModeLevel12;
	public bool randomThingsLibraryModeLevel12;
	public bool badFlashLevel12;
	public bool badMonkeyLevel12;
	public bool hatsLevel12;
	public bool sunglassesLevel12;
	public bool mustacheLevel12;
	public bool bowtieLevel12;
	public bool diademLevel12;
	public bool noseLevel12;
	public bool wigLevel12;
	/// <summary>
	/// Copied into _levels[12].holes. It is the second of the four levels that can turn holes on.
	/// </summary>
	public bool holesLevel12;
	//************************LEVEL13**********************
	[Header("Level 13 parameters")]
	public int totalWindowsLevel13;
	/// <summary>
	/// Level 13 settings, copied into _levels[13], with no holes toggle.
	/// </summary>
	public int totalDressLevel13;
	public float timeOnAirLevel13;
	public string thingGroupLevel13;
	public bool timeLimitModeLevel13;
	public bool randomFriendsModeLevel13;
	public bool randomThingsModeLevel13;
	public bool randomThingsLibraryModeLevel13;
	public bool badFlashLevel13;
	public bool badMonkeyLevel13;
	public bool hatsLevel13;
	public bool sunglassesLevel13;
	public bool mustacheLevel13;
	public bool bowtieLevel13;
	public bool diademLevel13;
	public bool noseLevel13;
	public bool wigLevel13;
	//************************LEVEL14*********************
	[Header("Level 14 parameters")]
	public int totalWindowsLevel14;
	/// <summary>
	/// Level 14 settings, copied into _levels[14].
	/// </summary>
	public int totalDressLevel14;
	public float timeOnAirLevel14;
	public string thingGroupLevel14;
	public bool timeLimitModeLevel14;
	public bool randomFriendsModeLevel14;
	public bool randomThingsModeLevel14;
	public bool randomThingsLibraryModeLevel14;
	public bool badFlashLevel14;
	public bool badMonkeyLevel14;
	public bool hatsLevel14;
	public bool sunglassesLevel14;
	public bool mustacheLevel14;
	public bool bowtieLevel14;
	public bool diademLevel14;
	public bool noseLevel14;
	public bool wigLevel14;

	//************************LEVEL15*********************
	[Header("Level 15 parameters")]
	public int totalWindowsLevel15;
	/// <summary>
	/// Level 15 settings, copied into _levels[15], with a holes toggle at the end of the block.
	/// </summary>
	public int totalDressLevel15;
	public float timeOnAirLevel15;
	public string thingGroupLevel15;
	public bool timeLimitModeLevel15;
	public bool randomFriendsModeLevel15;
	public bool randomThingsModeLevel15;
	public bool randomThingsLibraryModeLevel15;
	public bool badFlashLevel15;
	public bool badMonkeyLevel15;
	public bool hatsLevel15;
	public bool sunglassesLevel15;
	public bool mustacheLevel15;
	public bool bowtieLevel15;
	public bool diademLevel15;
	public bool noseLevel15;
	public bool wigLevel15;
	/// <summary>
	/// Copied last in the level 15 block of Awake into _levels[15].holes.
	/// </summary>
	public bool holesLevel15;
	//************************LEVEL16*********************
	[Header("Level 16 parameters")]
	public int totalWindowsLevel16;
	/// <summary>
	/// Level 16 settings, copied into _levels[16]. There is no holes field, so _levels[16].holes
	/// reads false.
	/// </summary>
	public int totalDressLevel16;
	public float timeOnAirLevel16;
	public string thingGroupLevel16;
	public bool timeLimitModeLevel16;
	public bool randomFriendsModeLevel16;
	public bool randomThingsModeLevel16;
	public bool randomThingsLibraryModeLevel16;
	public bool badFlashLevel16;
	public bool badMonkeyLevel16;
	public bool hatsLevel16;
	public bool sunglassesLevel16;
	public bool mustacheLevel16;
	public bool bowtieLevel16;
	public bool diademLevel16;
	public bool noseLevel16;
	public bool wigLevel16;

	//************************LEVEL17*********************
	[Header("Level 17 parameters")]
	public int totalWindowsLevel17;
	/// <summary>
	/// Level 17 settings, the highest level number with fields, copied into _levels[17].
	/// </summary>
	public int totalDressLevel17;
	public float timeOnAirLevel17;
	public string thingGroupLevel17;
	public bool timeLimitModeLevel17;
	public bool randomFriendsModeLevel17;
	public bool randomThingsModeLevel17;
	public bool randomThingsLibraryModeLevel17;
	public bool badFlashLevel17;
	public bool badMonkeyLevel17;
	public bool hatsLevel17;
	public bool sunglassesLevel17;
	public bool mustacheLevel17;
	public bool bowtieLevel17;
	public bool diademLevel17;
	public bool noseLevel17;
	public bool wigLevel17;
	/// <summary>
	/// Copied into _levels[17].holes, the last of the four holes toggles.
	/// </summary>
	public bool holesLevel17;


	/// <summary>
	/// Replaced by a fresh 20-element array in Awake. Slots 0 to 17 get the Inspector values, while
	/// slots 18 and 19 are never written and keep struct defaults: zero counts and time, false
	/// flags and a null thingsGroup. Any index of 20 or more throws IndexOutOfRangeException.
	/// </summary>
	public levelstruct[] _levels;

	/// <summary>
	/// A value type. Assigning through _levels[i].member writes into the array element itself, but
	/// copying _levels[i] into a local and changing that local leaves the array unchanged. A caller
	/// that keeps a copy also keeps a snapshot that later writes to the array do not update.
	/// </summary>
	public struct levelstruct
	{
		/// <summary>
		/// Receives totalWindowsLevelN from the matching level block in Awake.
		/// </summary>
		public int totalWindows;
		public int totalDress;
		/// <summary>
		/// Receives timeOnAirLevelN, kept as a float.
		/// </summary>
		public float timeOnAir;
		/// <summary>
		/// Receives thingGroupLevelN; the member name adds an s.
		/// </summary>
		public string thingsGroup;
		public bool timeLimitMode;
		public bool randomFriendsMode;
		public bool randomThingsMode;
		/// <summary>
		/// Receives randomThingsLibraryModeLevelN, separate from randomThingsMode, which gets its
		/// own field.
		/// </summary>
		public bool randomThingsLibraryMode;
		public bool dressNumber;
		public bool badFlash;
		/// <summary>
		/// Receives badMonkeyLevelN under this spelling, so readers must use badMokey.
		/// </summary>
		public bool badMokey;
		public bool hats;
		public bool sunglasses;
		/// <summary>
		/// Receives mustacheLevelN under this spelling.
		/// </summary>
		public bool moustache;
		public bool bowtie;
		public bool diadem;
		public bool nose;
		public bool wig;
		/// <summary>
		/// Written only for levels 9, 12, 15 and 17. Everywhere else it keeps the false value it
		/// gets when the array is allocated.
		/// </summary>
		public bool holes;
	}

	/// <summary>
	/// Unity calls Awake once when the component instance loads and before any Start, so scripts
	/// that read _levels in their Start see filled data. Reading it from another script's Awake
	/// depends on script execution order. Each block copies one level's Inspector fields into one
	/// array element, and blocks do not depend on one another, so their order does not matter.
	/// </summary>
	void Awake ()
	{
		// Allocating the array sets every element to its default, which gives unassigned members
		// their values. For example, _levels[3].holes reads false whatever is set in the
		// Inspector, because no holesLevel3 exists, and all of _levels[18] stays default.
		_levels = new levelstruct[20];

		// Level 0 block: each line copies one Inspector field into the matching member of
		// _levels[0]. Adding a new setting needs a field in each level block, a levelstruct member
		// and a line here for each level that uses it.
		_levels[0].totalWindows = totalWindowsLevel0; 
		_levels[0].totalDress = totalDressLevel0;
		_levels[0].timeLimitMode = timeLimitModeLevel0;
		_levels[0].randomFriendsMode = randomFriendsModeLevel0;
		_levels[0].timeOnAir = timeOnAirLevel0;
		_levels[0].randomThingsMode = randomThingsModeLevel0;
		_levels[0].randomThingsLibraryMode = randomThingsLibraryModeLevel0;
		_levels[0].thingsGroup = thingGroupLevel0;
		_levels[0].badFlash = badFlashLevel0;
		_levels[0].badMokey = badMonkeyLevel0;
		_levels[0].hats = hatsLevel0;
		_levels[0].sunglasses = sunglassesLevel0;
		_levels[0].moustache = mustacheLevel0;
		_levels[0].bowtie = bowtieLevel0;
		_levels[0].diadem = diademLevel0;
		_levels[0].nose = noseLevel0;
		_levels[0].wig = wigLevel0;

		// Level 1 block, writing _levels[1]. The member order matches level 0, which makes a
		// missing line easy to spot by comparing blocks.
		_levels[1].totalWindows = totalWindowsLevel1; 
		_levels[1].totalDress = totalDressLevel1;
		_levels[1].timeLimitMode = timeLimitModeLevel1;
		_levels[1].randomFriendsMode = randomFriendsModeLevel1;
		_levels[1].timeOnAir = timeOnAirLevel1;
		_levels[1].randomThingsMode = randomThingsModeLevel1;
		_levels[1].randomThingsLibraryMode = randomThingsLibraryModeLevel1;
		_levels[1].thingsGroup = thingGroupLevel1;
		_levels[1].badFlash = badFlashLevel1;
		_levels[1].badMokey = badMonkeyLevel1;
		_levels[1].hats = hatsLevel1;
		_levels[1].sunglasses = sunglassesLevel1;
		_levels[1].moustache = mustacheLevel1;
		_levels[1].bowtie = bowtieLevel1;
		_levels[1].diadem = diademLevel1;
		_levels[1].nose = noseLevel1;
		_levels[1].wig = wigLevel1;

		// Level 2 block, writing _levels[2].
		_levels[2].totalWindows = totalWindowsLevel2; 
		_levels[2].totalDress = totalDressLevel2;
		_levels[2].timeLimitMode = timeLimitModeLevel2;
		_levels[2].randomFriendsMode = randomFriendsModeLevel2;
		_levels[2].timeOnAir = timeOnAirLevel2;
		_levels[2].randomThingsMode = randomThingsModeLevel2;
		_levels[2].randomThingsLibraryMode = randomThingsLibraryModeLevel2;
		_levels[2].thingsGroup = thingGroupLevel2;
		_levels[2].badFlash = badFlashLevel2;
		_levels[2].badMokey = badMonkeyLevel2;
		_levels[2].hats = hatsLevel2;
		_levels[2].sunglasses = sunglassesLevel2;
		_levels[2].moustache = mustacheLevel2;
		_levels[2].bowtie = bowtieLevel2;
		_levels[2].diadem = diademLevel2;
		_levels[2].nose = noseLevel2;
		_levels[2].wig = wigLevel2;

		// Level 3 block, writing _levels[3].
		_levels[3].totalWindows = totalWindowsLevel3; 
		_levels[3].totalDress = totalDressLevel3;
		_levels[3].timeLimitMode = timeLimitModeLevel3;
		_levels[3].randomFriendsMode = randomFriendsModeLevel3;
		_levels[3].timeOnAir = timeOnAirLevel3;
		_levels[3].randomThingsMode = randomThingsModeLevel3;
		_levels[3].randomThingsLibraryMode = randomThingsLibraryModeLevel3;
		_levels[3].thingsGroup = thingGroupLevel3;
		_levels[3].badFlash = badFlashLevel3;
		_levels[3].badMokey = badMonkeyLevel3;
		_levels[3].hats = hatsLevel3;
		_levels[3].sunglasses = sunglassesLevel3;
		_levels[3].moustache = mustacheLevel3;
		_levels[3].bowtie = bowtieLevel3;
		_levels[3].diadem = diademLevel3;
		_levels[3].nose = noseLevel3;
		_levels[3].wig = wigLevel3;

		// Level 4 block, writing _levels[4].
		_levels[4].totalWindows = totalWindowsLevel4; 
		_levels[4].totalDress = totalDressLevel4;
		_levels[4].timeLimitMode = timeLimitModeLevel4;
		_levels[4].randomFriendsMode = randomFriendsModeLevel4;
		_levels[4].timeOnAir = timeOnAirLevel4;
		_levels[4].randomThingsMode = randomThingsModeLevel4;
		_levels[4].randomThingsLibraryMode = randomThingsLibraryModeLevel4;
		_levels[4].thingsGroup = thingGroupLevel4;
		_levels[4].badFlash = badFlashLevel4;
		_levels[4].badMokey = badMonkeyLevel4;
		_levels[4].hats = hatsLevel4;
		_levels[4].sunglasses = sunglassesLevel4;
		_levels[4].moustache = mustacheLevel4;
		_levels[4].bowtie = bowtieLevel4;
		_levels[4].diadem = diademLevel4;
		_levels[4].nose = noseLevel4;
		_levels[4].wig = wigLevel4;

		// Level 5 block, writing _levels[5].
		_levels[5].totalWindows = totalWindowsLevel5; 
		_levels[5].totalDress = totalDressLevel5;
		_levels[5].timeLimitMode = timeLimitModeLevel5;
		_levels[5].randomFriendsMode = randomFriendsModeLevel5;
		_levels[5].timeOnAir = timeOnAirLevel5;
		_levels[5].randomThingsMode = randomThingsModeLevel5;
		_levels[5].randomThingsLibraryMode = randomThingsLibraryModeLevel5;
		_levels[5].thingsGroup = thingGroupLevel5;
		_levels[5].badFlash = badFlashLevel5;
		_levels[5].badMokey = badMonkeyLevel5;
		_levels[5].hats = hatsLevel5;
		_levels[5].sunglasses = sunglassesLevel5;
		_levels[5].moustache = mustacheLevel5;
		_levels[5].bowtie = bowtieLevel5;
		_levels[5].diadem = diademLevel5;
		_levels[5].nose = noseLevel5;
		_levels[5].wig = wigLevel5;

		// Level 6 block, writing _levels[6].
		_levels[6].totalWindows = totalWindowsLevel6; 
		_levels[6].totalDress = totalDressLevel6;
		_levels[6].timeLimitMode = timeLimitModeLevel6;
		_levels[6].randomFriendsMode = randomFriendsModeLevel6;
		_levels[6].timeOnAir = timeOnAirLevel6;
		_levels[6].randomThingsMode = randomThingsModeLevel6;
		_levels[6].randomThingsLibraryMode = randomThingsLibraryModeLevel6;
		_levels[6].thingsGroup = thingGroupLevel6;
		_levels[6].badFlash = badFlashLevel6;
		_levels[6].badMokey = badMonkeyLevel6;
		_levels[6].hats = hatsLevel6;
		_levels[6].sunglasses = sunglassesLevel6;
		_levels[6].moustache = mustacheLevel6;
		_levels[6].bowtie = bowtieLevel6;
		_levels[6].diadem = diademLevel6;
		_levels[6].nose = noseLevel6;
		_levels[6].wig = wigLevel6;

		// Level 7 block, writing _levels[7].
		_levels[7].totalWindows = totalWindowsLevel7; 
		_levels[7].totalDress = totalDressLevel7;
		_levels[7].timeLimitMode = timeLimitModeLevel7;
		_levels[7].randomFriendsMode = randomFriendsModeLevel7;
		_levels[7].timeOnAir = timeOnAirLevel7;
		_levels[7].randomThingsMode = randomThingsModeLevel7;
		_levels[7].randomThingsLibraryMode = randomThingsLibraryModeLevel7;
		_levels[7].thingsGroup = thingGroupLevel7;
		_levels[7].badFlash = badFlashLevel7;
		_levels[7].badMokey = badMonkeyLevel7;
		_levels[7].hats = hatsLevel7;
		_levels[7].sunglasses = sunglassesLevel7;
		_levels[7].moustache = mustacheLevel7;
		_levels[7].bowtie = bowtieLevel7;
		_levels[7].diadem = diademLevel7;
		_levels[7].nose = noseLevel7;
		_levels[7].wig = wigLevel7;

		// Level 8 block, writing _levels[8].
		_levels[8].totalWindows = totalWindowsLevel8; 
		_levels[8].totalDress = totalDressLevel8;
		_levels[8].timeLimitMode = timeLimitModeLevel8;
		_levels[8].randomFriendsMode = randomFriendsModeLevel8;
		_levels[8].timeOnAir = timeOnAirLevel8;
		_levels[8].randomThingsMode = randomThingsModeLevel8;
		_levels[8].randomThingsLibraryMode = randomThingsLibraryModeLevel8;
		_levels[8].thingsGroup = thingGroupLevel8;
		_levels[8].badFlash = badFlashLevel8;
		_levels[8].badMokey = badMonkeyLevel8;
		_levels[8].hats = hatsLevel8;
		_levels[8].sunglasses = sunglassesLevel8;
		_levels[8].moustache = mustacheLevel8;
		_levels[8].bowtie = bowtieLevel8;
		_levels[8].diadem = diademLevel8;
		_levels[8].nose = noseLevel8;
		_levels[8].wig = wigLevel8;

		// Level 9 block, writing _levels[9]. Besides the common members, it also copies
		// holesLevel9 into holes.
		_levels[9].totalWindows = totalWindowsLevel9; 
		_levels[9].totalDress = totalDressLevel9;
		_levels[9].timeLimitMode = timeLimitModeLevel9;
		_levels[9].randomFriendsMode = randomFriendsModeLevel9;
		_levels[9].timeOnAir = timeOnAirLevel9;
		_levels[9].randomThingsMode = randomThingsModeLevel9;
		_levels[9].randomThingsLibraryMode = randomThingsLibraryModeLevel9;
		_levels[9].thingsGroup = thingGroupLevel9;
		_levels[9].badFlash = badFlashLevel9;
		_levels[9].badMokey = badMonkeyLevel9;
		_levels[9].hats = hatsLevel9;
		_levels[9].sunglasses = sunglassesLevel9;
		_levels[9].moustache = mustacheLevel9;
		_levels[9].holes = holesLevel9;
		_levels[9].bowtie = bowtieLevel9;
		_levels[9].diadem = diademLevel9;
		_levels[9].nose = noseLevel9;
		_levels[9].wig = wigLevel9;
		_levels[9].holes = holesLevel9;

		// Level 10 block, writing _levels[10]. It sets no holes value, so that member stays false.
		_levels[10].totalWindows = totalWindowsLevel10; 
		_levels[10].totalDress = totalDressLevel10;
		_levels[10].timeLimitMode = timeLimitModeLevel10;
		_levels[10].randomFriendsMode = randomFriendsModeLevel10;
		_levels[10].timeOnAir = timeOnAirLevel10;
		_levels[10].randomThingsMode = randomThingsModeLevel10;
		_levels[10].randomThingsLibraryMode = randomThingsLibraryModeLevel10;
		_levels[10].thingsGroup = thingGroupLevel10;
		_levels[10].badFlash = badFlashLevel10;
		_levels[10].badMokey = badMonkeyLevel10;
		_levels[10].hats = hatsLevel10;
		_levels[10].sunglasses = sunglassesLevel10;
		_levels[10].moustache = mustacheLevel10;
		_levels[10].bowtie = bowtieLevel10;
		_levels[10].diadem = diademLevel10;
		_levels[10].nose = noseLevel10;
		_levels[10].wig = wigLevel10;

		// Level 11 block, writing _levels[11].
		_levels[11].totalWindows = totalWindowsLevel11; 
		_levels[11].totalDress = totalDressLevel11;
		_levels[11].timeLimitMode = timeLimitModeLevel11;
		_levels[11].randomFriendsMode = randomFriendsModeLevel11;
		_levels[11].timeOnAir = timeOnAirLevel11;
		_levels[11].randomThingsMode = randomThingsModeLevel11;
		_levels[11].randomThingsLibraryMode = randomThingsLibraryModeLevel11;
		_levels[11].thingsGroup = thingGroupLevel11;
		_levels[11].badFlash = badFlashLevel11;
		_levels[11].badMokey = badMonkeyLevel11;
		_levels[11].hats = hatsLevel11;
		_levels[11].sunglasses = sunglassesLevel11;
		_levels[11].moustache = mustacheLevel11;
		_levels[11].bowtie = bowtieLevel11;
		_levels[11].diadem = diademLevel11;
		_levels[11].nose = noseLevel11;
		_levels[11].wig = wigLevel11;

		// Level 12 block, writing _levels[12], including holes from holesLevel12.
		_levels[12].totalWindows = totalWindowsLevel12; 
		_levels[12].totalDress = totalDressLevel12;
		_levels[12].timeLimitMode = timeLimitModeLevel12;
		_levels[12].randomFriendsMode = randomFriendsModeLevel12;
		_levels[12].timeOnAir = timeOnAirLevel12;
		_levels[12].randomThingsMode = randomThingsModeLevel12;
		_levels[12].randomThingsLibraryMode = randomThingsLibraryModeLevel12;
		_levels[12].thingsGroup = thingGroupLevel12;
		_levels[12].badFlash = badFlashLevel12;
		_levels[12].badMokey = badMonkeyLevel12;
		_levels[12].hats = hatsLevel12;
		_levels[12].sunglasses = sunglassesLevel12;
		_levels[12].moustache = mustacheLevel12;
		_levels[12].holes = holesLevel12;
		_levels[12].bowtie = bowtieLevel12;
		_levels[12].diadem = diademLevel12;
		_levels[12].nose = noseLevel12;
		_levels[12].wig = wigLevel12;
		_levels[12].holes = holesLevel12;

		// Level 13 block, writing _levels[13], with no holes assignment.
		_levels[13].totalWindows = totalWindowsLevel13; 
		_levels[13].totalDress = totalDressLevel13;
		_levels[13].timeLimitMode = timeLimitModeLevel13;
		_levels[13].randomFriendsMode = randomFriendsModeLevel13;
		_levels[13].timeOnAir = timeOnAirLevel13;
		_levels[13].randomThingsMode = randomThingsModeLevel13;
		_levels[13].randomThingsLibraryMode = randomThingsLibraryModeLevel13;
		_levels[13].thingsGroup = thingGroupLevel13;
		_levels[13].badFlash = badFlashLevel13;
		_levels[13].badMokey = badMonkeyLevel13;
		_levels[13].hats = hatsLevel13;
		_levels[13].sunglasses = sunglassesLevel13;
		_levels[13].moustache = mustacheLevel13;
		_levels[13].bowtie = bowtieLevel13;
		_levels[13].diadem = diademLevel13;
		_levels[13].nose = noseLevel13;
		_levels[13].wig = wigLevel13;

		// Level 14 block, writing _levels[14].
		_levels[14].totalWindows = totalWindowsLevel14; 
		_levels[14].totalDress = totalDressLevel14;
		_levels[14].timeLimitMode = timeLimitModeLevel14;
		_levels[14].randomFriendsMode = randomFriendsModeLevel14;
		_levels[14].timeOnAir = timeOnAirLevel14;
		_levels[14].randomThingsMode = randomThingsModeLevel14;
		_levels[14].randomThingsLibraryMode = randomThingsLibraryModeLevel14;
		_levels[14].thingsGroup = thingGroupLevel14;
		_levels[14].badFlash = badFlashLevel14;
		_levels[14].badMokey = badMonkeyLevel14;
		_levels[14].hats = hatsLevel14;
		_levels[14].sunglasses = sunglassesLevel14;
		_levels[14].moustache = mustacheLevel14;
		_levels[14].bowtie = bowtieLevel14;
		_levels[14].diadem = diademLevel14;
		_levels[14].nose = noseLevel14;
		_levels[14].wig = wigLevel14;

		// Level 15 block, writing _levels[15]. Its final line copies holesLevel15.
		_levels[15].totalWindows = totalWindowsLevel15; 
		_levels[15].totalDress = totalDressLevel15;
		_levels[15].timeLimitMode = timeLimitModeLevel15;
		_levels[15].randomFriendsMode = randomFriendsModeLevel15;
		_levels[15].timeOnAir = timeOnAirLevel15;
		_levels[15].randomThingsMode = randomThingsModeLevel15;
		_levels[15].randomThingsLibraryMode = randomThingsLibraryModeLevel15;
		_levels[15].thingsGroup = thingGroupLevel15;
		_levels[15].badFlash = badFlashLevel15;
		_levels[15].badMokey = badMonkeyLevel15;
		_levels[15].hats = hatsLevel15;
		_levels[15].sunglasses = sunglassesLevel15;
		_levels[15].moustache = mustacheLevel15;
		_levels[15].bowtie = bowtieLevel15;
		_levels[15].diadem = diademLevel15;
		_levels[15].nose = noseLevel15;
		_levels[15].wig = wigLevel15;
		// Sets holes for level 15, one of the four levels where it can be true.
		_levels[15].holes = holesLevel15;

		// Level 16 block, writing _levels[16]. There is no holes field for this level, so
		// _levels[16].holes stays false.
		_levels[16].totalWindows = totalWindowsLevel16; 
		_levels[16].totalDress = totalDressLevel16;
		_levels[16].timeLimitMode = timeLimitModeLevel16;
		_levels[16].randomFriendsMode = randomFriendsModeLevel16;
		_levels[16].timeOnAir = timeOnAirLevel16;
		_levels[16].randomThingsMode = randomThingsModeLevel16;
		_levels[16].randomThingsLibraryMode = randomThingsLibraryModeLevel16;
		_levels[16].thingsGroup = thingGroupLevel16;
		_levels[16].badFlash = badFlashLevel16;
		_levels[16].badMokey = badMonkeyLevel16;
		_levels[16].hats = hatsLevel16;
		_levels[16].sunglasses = sunglassesLevel16;
		_levels[16].moustache = mustacheLevel16;
		_levels[16].bowtie = bowtieLevel16;
		_levels[16].diadem = diademLevel16;
		_levels[16].nose = noseLevel16;
		_levels[16].wig = wigLevel16;
		_levels[16].bowtie = bowtieLevel16;
		_levels[16].diadem = diademLevel16;
		_levels[16].nose = noseLevel16;
		_levels[16].wig = wigLevel16;

		// Level 17 block, writing _levels[17], the last filled slot. After it, _levels[18] and
		// _levels[19] still hold their allocation defaults.
		_levels[17].totalWindows = totalWindowsLevel17; 
		_levels[17].totalDress = totalDressLevel17;
		_levels[17].timeLimitMode = timeLimitModeLevel17;
		_levels[17].randomFriendsMode = randomFriendsModeLevel17;
		_levels[17].timeOnAir = timeOnAirLevel17;
		_levels[17].randomThingsMode = randomThingsModeLevel17;
		_levels[17].randomThingsLibraryMode = randomThingsLibraryModeLevel17;
		_levels[17].thingsGroup = thingGroupLevel17;
		_levels[17].badFlash = badFlashLevel17;
		_levels[17].badMokey = badMonkeyLevel17;
		_levels[17].hats = hatsLevel17;
		_levels[17].sunglasses = sunglassesLevel17;
		_levels[17].moustache = mustacheLevel17;
		_levels[17].bowtie = bowtieLevel17;
		_levels[17].diadem = diademLevel17;
		_levels[17].nose = noseLevel17;
		_levels[17].wig = wigLevel17;
		// Copies holesLevel17 as the final assignment in Awake; after this, every slot from 0 to
		// 17 holds its Inspector values.
		_levels[17].holes = holesLevel17;
	}	
  

}
