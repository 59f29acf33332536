/*
 * Central catalog of assets pulled from Unity's Resources folders: prefabs, particle effects,
 * textures, sound clips, music and one font, each held in a public static field and grouped by
 * nested static classes. Every field is filled by its own static initializer, so each nested class
 * loads its whole group no later than the first read of one of its static fields. A path with no
 * matching asset, or an asset of another type, leaves null in the field or array slot through the
 * 'as' cast instead of throwing. The one required call order is Fonts.LoadFonts before
 * Fonts.fontInGame1 is read, because that style stays null until then.
 */
using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, every asset lives in nested static classes reached as
/// ResData.Prefabs.player and so on, so no instance of this component has to exist in a scene for
/// them to load.
/// </summary>
public class ResData : MonoBehaviour 
{
	/// <summary>
	/// Empty, so attaching this component to an object does no loading; the nested classes load
	/// themselves when first used.
	/// </summary>
	void Start () 
	{
	
	}

	/// <summary>
	/// Each nested class is a separate type with its own initializer, so reading Prefabs.player
	/// runs the loads in this class but not those in Graphics or Particles.
	/// </summary>
	public static class Prefabs
	{
		/// <summary>
		/// Paths are relative to a Resources folder and given without a file extension; a wrong
		/// path stores null, which only fails later, when a caller uses the prefab.
		/// </summary>
		public static GameObject gridNode = Resources.Load("Prefabs/System/GridNode") as GameObject;
		public static GameObject landNode = Resources.Load("Prefabs/Cells/LandNode") as GameObject;	
		public static GameObject mineNode = Resources.Load("Prefabs/Cells/MineNode") as GameObject;		
		public static GameObject borderNode = Resources.Load("Prefabs/Cells/BorderNode") as GameObject;	

		/// <summary>
		/// Player and its GUI are two separate prefabs, so a caller that needs both must use both
		/// fields.
		/// </summary>
		public static GameObject player = Resources.Load("Prefabs/Player/Player") as GameObject;	
		public static GameObject playerGui = Resources.Load("Prefabs/Player/PlayerGui") as GameObject;		

		/// <summary>
		/// The field name and the asset name differ: this loads the prefab at Inventory/Explosives.
		/// </summary>
		public static GameObject explosiveC4 = Resources.Load("Prefabs/Inventory/Explosives") as GameObject;

		/// <summary>
		/// Most entries here are arrays of look variants, so callers index into them and must stay
		/// within each array's length.
		/// </summary>
		public static class Graphics
		{
			public static GameObject wallObstacleIndicator = Resources.Load("Prefabs/Graphics/Segments/Classic/WallObstacleIndicator") as GameObject;	

			/// <summary>
			/// Three variants, where index 0 holds MineSegment_Var1 and index 2 holds Var3, so the
			/// array index is one less than the file suffix.
			/// </summary>
			public static GameObject[] mineBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/MineSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/MineSegment_Var2") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/MineSegment_Var3") as GameObject
			};

			/// <summary>
			/// Its first slot uses the same path as groundBlocks[0], so a wall variant and the only
			/// ground piece come from one prefab.
			/// </summary>
			public static GameObject[] wallBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/LandSegment_Var1") as GameObject,	
				Resources.Load("Prefabs/Graphics/Segments/Classic/LandSegment_Var2") as GameObject,	
				Resources.Load("Prefabs/Graphics/Segments/Classic/LandSegment_Var3") as GameObject
			};	

			/// <summary>
			/// A single-element array, so the only valid index is 0 and any other index throws
			/// IndexOutOfRangeException.
			/// </summary>
			public static GameObject[] groundBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/LandSegment_Var1") as GameObject
			};	

			/// <summary>
			/// Eleven entries: indices 0 to 5 are DetailSegment_Var1 to Var6 and indices 6 to 10
			/// all load the same WoodSegment_Var1 path, so a uniform pick over the whole array
			/// returns that wood prefab 5 times in 11.
			/// </summary>
			public static GameObject[] detailBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var2") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var3") as GameObject,	
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var4") as GameObject,	
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var5") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/DetailSegment_Var6") as GameObject,

				Resources.Load("Prefabs/Graphics/Segments/Classic/WoodSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/WoodSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/WoodSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/WoodSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/WoodSegment_Var1") as GameObject
			};

			/// <summary>
			/// One entry, valid only at index 0.
			/// </summary>
			public static GameObject[] ceilingBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/CeilingSegment_Var1") as GameObject
			};	

			/// <summary>
			/// Two hole variants, indices 0 and 1.
			/// </summary>
			public static GameObject[] ceilingHoleBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/CeilingHoleSegment_Var1") as GameObject,
				Resources.Load("Prefabs/Graphics/Segments/Classic/CeilingHoleSegment_Var2") as GameObject
			};	

			/// <summary>
			/// One entry, valid only at index 0.
			/// </summary>
			public static GameObject[] borderBlocks = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/BorderSegment_Var1") as GameObject
			};
		
			/// <summary>
			/// Kept as a one-element array even though it holds a single prefab, so callers index
			/// it with 0 rather than reading it directly.
			/// </summary>
			public static GameObject[] bigGround = new GameObject[]
			{
				Resources.Load("Prefabs/Graphics/Segments/Classic/BigGround") as GameObject
			};		

			/// <summary>
			/// A plain field, not an array, unlike most neighbours in this class.
			/// </summary>
			public static GameObject portal = Resources.Load("Prefabs/Graphics/Segments/Classic/Portal") as GameObject;

		}
		/// <summary>
		/// Particle prefabs load from a Particles folder rather than from Prefabs, even though this
		/// class is nested inside Prefabs.
		/// </summary>
		public static class Particles
		{
			/// <summary>
			/// Hit effects are split by material, stone and wood, so a caller chooses by what was
			/// struck.
			/// </summary>
			public static GameObject hitParticlesStone = Resources.Load("Particles/0_HitParticleStone") as GameObject;
			public static GameObject hitParticlesWood = Resources.Load("Particles/0_HitParticleWood") as GameObject;


			/// <summary>
			/// Three stone debris effects chosen by field name: a falling one, an exploding one and
			/// a smaller falling one.
			/// </summary>
			public static GameObject stoneDebrisFall = Resources.Load("Particles/0_DestroyWall") as GameObject;	
			public static GameObject stoneDebrisExplode = Resources.Load("Particles/0_ExplodeWall") as GameObject;	
			public static GameObject stoneDebrisSmallFall = Resources.Load("Particles/0_DestroyWallSmall") as GameObject;	

			/// <summary>
			/// Three explosion variants, where index 0 holds ExplosionX2-01 and index 2 holds
			/// ExplosionX2-03.
			/// </summary>
			public static GameObject[] explosion = new GameObject[]
			{
				Resources.Load("Particles/ExplosionX2-01") as GameObject,
				Resources.Load("Particles/ExplosionX2-02") as GameObject,
				Resources.Load("Particles/ExplosionX2-03") as GameObject
			};	

			/// <summary>
			/// The C4 explosion and the dust effect are separate single prefabs outside the
			/// explosion array.
			/// </summary>
			public static GameObject explosionC4 = Resources.Load("Particles/ExplosionC4-01") as GameObject;
			public static GameObject explosionDust = Resources.Load("Particles/Dust1") as GameObject;
		}
	}

	/// <summary>
	/// Texture fields are Texture2D, so a resource at one of these paths that is not a Texture2D
	/// ends up as null.
	/// </summary>
	public static class Textures
	{
		/// <summary>
		/// A single helper texture, kept outside the environment arrays.
		/// </summary>
		public static Texture2D helperCross				= Resources.Load("Textures/Environment/HelperCross") as Texture2D;
		/// <summary>
		/// Each environment set has five slots in a fixed order: 0 Ground, 1 Wall, 2 WallBorder, 3
		/// Top, 4 Bottom. The number in each path prefix matches the field suffix, and all four
		/// sets keep this order, so one index picks the same surface in any set.
		/// </summary>
		public static Texture2D[] enviroTextures_0		= new Texture2D[] {	Resources.Load("Textures/Environment/0_Ground") 				as Texture2D,
																			Resources.Load("Textures/Environment/0_Wall") 					as Texture2D,
																			Resources.Load("Textures/Environment/0_WallBorder") 			as Texture2D,
																			Resources.Load("Textures/Environment/0_Top") 					as Texture2D,
																			Resources.Load("Textures/Environment/0_Bottom") 				as Texture2D };

		/// <summary>
		/// Set 1, same five-slot order as set 0.
		/// </summary>
		public static Texture2D[] enviroTextures_1		= new Texture2D[] {	Resources.Load("Textures/Environment/1_Ground") 				as Texture2D,
																			Resources.Load("Textures/Environment/1_Wall") 					as Texture2D,
																			Resources.Load("Textures/Environment/1_WallBorder") 			as Texture2D,
																			Resources.Load("Textures/Environment/1_Top") 					as Texture2D,
																			Resources.Load("Textures/Environment/1_Bottom") 				as Texture2D };

		/// <summary>
		/// Set 2, same five-slot order.
		/// </summary>
		public static Texture2D[] enviroTextures_2		= new Texture2D[] {	Resources.Load("Textures/Environment/2_Ground") 				as Texture2D,
																			Resources.Load("Textures/Environment/2_Wall") 					as Texture2D,
																			Resources.Load("Textures/Environment/2_WallBorder") 			as Texture2D,
																			Resources.Load("Textures/Environment/2_Top") 					as Texture2D,
																			Resources.Load("Textures/Environment/2_Bottom") 				as Texture2D };

		/// <summary>
		/// Last of four sets numbered 0 to 3; no array holds the sets themselves, so a caller picks
		/// a set by naming its field.
		/// </summary>
		public static Texture2D[] enviroTextures_3		= new Texture2D[] {	Resources.Load("Textures/Environment/3_Ground") 				as Texture2D,
																			Resources.Load("Textures/Environment/3_Wall") 					as Texture2D,
																			Resources.Load("Textures/Environment/3_WallBorder") 			as Texture2D,
																			Resources.Load("Textures/Environment/3_Top") 					as Texture2D,
																			Resources.Load("Textures/Environment/3_Bottom") 				as Texture2D };

		/// <summary>
		/// Nine entries where the index equals the digit in the file name, so nodeNumbers[3] is the
		/// texture at Numbers/3; valid indices run 0 to 8 and index 9 throws.
		/// </summary>
		public static Texture2D[] nodeNumbers = new Texture2D[] {	Resources.Load("Textures/Helpers/Numbers/0") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/1") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/2") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/3") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/4") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/5") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/6") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/7") 				as Texture2D,
																	Resources.Load("Textures/Helpers/Numbers/8") 				as Texture2D };

		/// <summary>
		/// Declared as a plain class rather than static, but it holds only static fields, reached
		/// as ResData.Textures.Gui.c4Placement, and its initializer runs separately from the one in
		/// Textures.
		/// </summary>
		public class Gui
		{
			/// <summary>
			/// Thirty-three frames whose index matches the two-digit suffix, so index 7 is ui_C4_07
			/// and the last valid index is 32.
			/// </summary>
			public static Texture2D[] c4Placement			= new Texture2D[]
			{
				Resources.Load("Textures/Gui/C4Placement/ui_C4_00") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_01") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_02") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_03") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_04") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_05") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_06") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_07") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_08") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_09") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_10") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_11") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_12") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_13") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_14") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_15") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_16") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_17") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_18") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_19") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_20") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_21") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_22") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_23") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_24") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_25") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_26") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_27") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_28") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_29") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_30") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_31") 	as Texture2D,
				Resources.Load("Textures/Gui/C4Placement/ui_C4_32") 	as Texture2D
			};


			/// <summary>
			/// Twenty icons where the index equals the level number in the path, so
			/// iconsEpisode_0[10] is Icon_E_0_Level_10; valid indices are 0 to 19.
			/// </summary>
			public static Texture2D[] iconsEpisode_0		= new Texture2D[]
			{
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_0") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_1") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_2") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_3") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_4") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_5") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_6") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_7") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_8") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_9") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_10") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_11") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_12") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_13") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_14") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_15") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_16") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_17") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_18") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E0/Icon_E_0_Level_19") 	as Texture2D
			};

			/// <summary>
			/// Same layout for E1: twenty entries, index equals level number.
			/// </summary>
			public static Texture2D[] iconsEpisode_1		= new Texture2D[]
			{
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_0") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_1") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_2") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_3") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_4") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_5") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_6") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_7") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_8") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_9") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_10") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_11") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_12") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_13") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_14") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_15") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_16") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_17") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_18") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E1/Icon_E_1_Level_19") 	as Texture2D
			};

			/// <summary>
			/// Same layout for E2; the three episode fields are separate, with no array indexed by
			/// episode.
			/// </summary>
			public static Texture2D[] iconsEpisode_2		= new Texture2D[]
			{
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_0") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_1") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_2") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_3") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_4") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_5") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_6") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_7") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_8") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_9") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_10") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_11") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_12") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_13") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_14") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_15") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_16") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_17") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_18") 	as Texture2D,
				Resources.Load("Textures/Gui/LevelIcons/E2/Icon_E_2_Level_19") 	as Texture2D
			};
		}
	}

	/// <summary>
	/// All sound entries are AudioClip, grouped by use into player actions, game sounds and UI.
	/// </summary>
	public static class Sounds
	{
		public static class PlayerActions
		{
			/// <summary>
			/// Jump is a single clip, while death holds two clips at indices 0 and 1.
			/// </summary>
			public static AudioClip jump = Resources.Load("Sounds/Player/Jump") as AudioClip;
			public static AudioClip[] death = new AudioClip[]
			{
				Resources.Load("Sounds/Player/Die1") as AudioClip,
				Resources.Load("Sounds/Player/Die2") as AudioClip
			};

			/// <summary>
			/// The field name says concrete while the paths load the Stone footstep clips; four
			/// clips at indices 0 to 3 map to Stone1 to Stone4.
			/// </summary>
			public static AudioClip[] footStepsConcrete = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Stone1") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Stone2") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Stone3") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Stone4") as AudioClip
			};

			/// <summary>
			/// Same length as footStepsConcrete, so one step index in the range 0 to 3 is valid for
			/// either surface.
			/// </summary>
			public static AudioClip[] footStepsWood = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Wood1") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Wood2") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Wood3") as AudioClip,
				Resources.Load("Sounds/Player/Footsteps/SFX-FootSteps-Wood4") as AudioClip
			};
		}

		public static class GameSounds
		{
			/// <summary>
			/// Four ambient loops in a fixed order: 0 Cavern, 1 Winter, 2 Forest, 3 Desert.
			/// </summary>
			public static AudioClip[] ambient = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Ambient/Ambient_Cavern") as AudioClip,
				Resources.Load("Sounds/Ambient/Ambient_Winter") as AudioClip,
				Resources.Load("Sounds/Ambient/Ambient_Forest") as AudioClip,
				Resources.Load("Sounds/Ambient/Ambient_Desert") as AudioClip
			};
			
			/// <summary>
			/// Ten clips, where index 0 holds Explosion01 and index 9 holds Explosion10.
			/// </summary>
			public static AudioClip[] explosions = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Explosions/Explosion01") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion02") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion03") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion04") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion05") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion06") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion07") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion08") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion09") as AudioClip,
				Resources.Load("Sounds/Explosions/Explosion10") as AudioClip
			};


			/// <summary>
			/// Four collapse clips at indices 0 to 3.
			/// </summary>
			public static AudioClip[] wallCollapse = new AudioClip[] 
			{ 
				Resources.Load("Sounds/WallCollapse/WallCollapse01") as AudioClip,
				Resources.Load("Sounds/WallCollapse/WallCollapse02") as AudioClip,
				Resources.Load("Sounds/WallCollapse/WallCollapse03") as AudioClip,
				Resources.Load("Sounds/WallCollapse/WallCollapse04") as AudioClip
			};

			/// <summary>
			/// Three debris clips at indices 0 to 2, loaded from the same folder as wallCollapse.
			/// </summary>
			public static AudioClip[] wallExplosionDebris = new AudioClip[] 
			{ 
				Resources.Load("Sounds/WallCollapse/WallExplosionDebris01") as AudioClip,
				Resources.Load("Sounds/WallCollapse/WallExplosionDebris02") as AudioClip,
				Resources.Load("Sounds/WallCollapse/WallExplosionDebris03") as AudioClip
			};

			/// <summary>
			/// Five stone hit clips at indices 0 to 4, the same count as pickAxeWoodHit.
			/// </summary>
			public static AudioClip[] pickAxeHit = new AudioClip[]
			{
				Resources.Load("Sounds/PickAxe/PickAxeHit1") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHit2") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHit3") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHit4") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHit5") as AudioClip
			};

			/// <summary>
			/// Five wood hit clips, so one index in the range 0 to 4 is valid for both hit arrays.
			/// </summary>
			public static AudioClip[] pickAxeWoodHit = new AudioClip[]
			{
				Resources.Load("Sounds/PickAxe/PickAxeHitWood1") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHitWood2") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHitWood3") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHitWood4") as AudioClip,
				Resources.Load("Sounds/PickAxe/PickAxeHitWood5") as AudioClip
			};

			/// <summary>
			/// Two swing clips at indices 0 and 1, loaded from the Whoosh folder.
			/// </summary>
			public static AudioClip[] pickAxeWoodWhoosh = new AudioClip[]
			{
				Resources.Load("Sounds/Whoosh/PickAxeWhoosh_1") as AudioClip,
				Resources.Load("Sounds/Whoosh/PickAxeWhoosh_2") as AudioClip
			};

			/// <summary>
			/// A one-element array, so only index 0 is valid.
			/// </summary>
			public static AudioClip[] pickAxeWoodWhooshIntro = new AudioClip[]
			{
				Resources.Load("Sounds/Whoosh/PickAxeWhoosh_Intro") as AudioClip

			};

			/// <summary>
			/// The two slots have distinct roles chosen by position: index 0 is the fall hit and
			/// index 1 is the pain sound.
			/// </summary>
			public static AudioClip[] damageSfx = new AudioClip[]
			{
				Resources.Load("Sounds/Damage/DamageFallHit") as AudioClip,
				Resources.Load("Sounds/Damage/DamagePain") as AudioClip
			};

		}
		/// <summary>
		/// Interface sounds, kept apart from gameplay sounds so they load only when this class is
		/// first used.
		/// </summary>
		public static class UI
		{
			/// <summary>
			/// Two click variants at indices 0 and 1.
			/// </summary>
			public static AudioClip[] buttons = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Buttons/UI_Click_1") as AudioClip,
				Resources.Load("Sounds/Buttons/UI_Click_2") as AudioClip
			};
			
			/// <summary>
			/// A single clip held in an array, valid only at index 0.
			/// </summary>
			public static AudioClip[] achviementUnlock = new AudioClip[] 
			{ 
				Resources.Load("Sounds/Buttons/AchievementUnlock") as AudioClip
			};
			
		}
	}
	/// <summary>
	/// Music clips sit outside Sounds and load from the Music folder.
	/// </summary>
	public static class Music
	{
		/// <summary>
		/// Three in-game tracks, where index 0 holds Music_01 and index 2 holds Music_03.
		/// </summary>
		public static AudioClip[] inGameMusic = new AudioClip[] 
		{ 
			Resources.Load("Music/Music_01") as AudioClip,
			Resources.Load("Music/Music_02") as AudioClip,
			Resources.Load("Music/Music_03") as AudioClip
		};
	
			/// <summary>
			/// The menu track is a single clip rather than an array entry.
			/// </summary>
			public static AudioClip mainMenu = Resources.Load("Music/Menu") as AudioClip;
	}

	public static class Fonts
	{
		/// <summary>
		/// The font asset loads with this class's initializer, so it is ready before LoadFonts
		/// copies it into the style.
		/// </summary>
		public static Font fontInGame1Res = Resources.Load("Fonts/FontInGame1") as Font;
		/// <summary>
		/// Has no initializer, so it stays null until LoadFonts runs, and reading it earlier gives
		/// null.
		/// </summary>
		public static GUIStyle fontInGame1;

		/// <summary>
		/// Builds a fresh GUIStyle on each call and replaces the field, so a caller that kept the
		/// earlier style keeps that old object while later reads get the new one.
		/// </summary>
		public static void LoadFonts()
		{
			fontInGame1				= new GUIStyle();
			// Sets the text size to 32 for this style.
			fontInGame1.fontSize	= 32;
			// Only the normal state gets white text; other states such as hover and active keep
			// the defaults of a new GUIStyle.
			fontInGame1.normal.textColor = Color.white;

			// Assigns the font loaded at type initialization; if that load returned null, the
			// style's font is null as well.
			fontInGame1.font		= fontInGame1Res;
			// Centres text both horizontally and vertically inside the rectangle given to the GUI
			// call that uses this style.
			fontInGame1.alignment	= TextAnchor.MiddleCenter;
		}
	}
}
