/*
 * Defines the game's enums for screen flow, match setup, teams, characters, movement and menus.
 * Some values are used as numbers, so their order and position matter.
 */
namespace welsalor {
	// Enums.cs :: Lists all of the Enums that will be used through the game.

	public enum ScreenState
	{
		TransitionOn,
		Active,
		TransitionOff,
		Hidden,
	}

	public enum ActiveSetState
	{
		SetActive,
		SetOver,
	}

	public enum ActiveGameState
	{
		Playing,
		GameOver
	}

	/// <summary>
	/// Dead stops the human controls from taking movement, D-pad and face-button input.
	/// </summary>
	public enum ActiveState
	{
		Alive,
		Dead
	}

	/// <summary>
	/// The elf animation has a case for every value except KnockBackRemoved and Dodge, which leave
	/// its frame fields unchanged.
	/// </summary>
	public enum MoveState
	{
		Resting,
		Walking,
		KnockBackRemoved,
		KnockDown,
		Kick,
		Punch,
		Special1,
		Special2,
		Special3,
		SpecialDefense,
		Dodge
	}

	public enum ProjectileDrawOrder
	{
		Normal,
		Behind
	}

	public enum DrawType
	{   
		Player,
		Projectile,
		Defense,
		Shadow,
		PlayerColor
	}

	public enum WELSALORPlayerNumber
	{
		Player1,
		Player2,
		Player3,
		Player4,
		SlayerPlayer
	}

	public enum WELSALORTeam
	{
		BlueTeamOne,
		RedTeamTwo,
		GreenTeamThree,
		YellowTeamFour,
		None,
		Slayer
	}

	public enum WELSALORCharacterType
	{
		Alien,
		Cyborg,
		Elf,
		Mage,
		Monkey,
		Ninja,
		NJDevil,
	}

	public enum StorageDeviceSelectorEventResponse
	{
		None,
		Prompt,
		Force
	}

	/// <summary>
	/// Values 0–7 are sprite-sheet rows, since the elf animation multiplies (int)direction by the
	/// cell height. Going from Down through DownRight, Right and on to DownLeft turns 45 degrees
	/// counterclockwise on screen with each step.
	/// </summary>
	public enum Direction
	{
		Down,
		DownRight,
		Right,
		UpRight,
		Up,
		UpLeft,
		Left,
		DownLeft,
	}

	public enum GameType
	{
		SinglePlayer,
		Multiplayer,
		Slayer
	}

	public enum SlayerSpawnPointLocation
	{
		Left,
		Top,
		Right
	}

	public enum PowerUpType
	{
		ManaUp,
		HealthUp
	}

	public enum AIMovements
	{
		RunAroundRandom,
		RunToward,
		RunAwaySafe,
		None
	}

	public enum Arena
	{
		AlienArena,
		CyborgArena,
		ElfArena,
		MageArena,
		MonkeyArena,
		NinjaArena,
		NJDevilArena,
		RandomArena 

	}

	public enum SlayerArena
	{
		Moon,
		Chip,
		Grass,
		Dungeon,
		Chess,
		Desert,
		Snow
	}

	public enum MainMenuState
	{
		Main,
		Options,
		ScoresCredits
	}

	public enum SinglePlayerMenuState
	{
		ChosePlayer,
		Start
	}

	public enum MultiPlayerMenuState
	{
		ChosePlayers,
		Startable
	}

	public enum PauseMenuState
	{
		Hidden,
		Visible
	}

	public enum LoadingScreenState
	{
		Normal,
		EndOfGame
	}

	public enum BattleScreenText
	{
		Fight,
		LevelUp
	}

	public enum PowerUps
	{
		None,
		Low,
		Normal,
		High
	}

	/// <summary>
	/// The numeric values are not the counts: Three is 0 and TwentyThree is 10, so a count is 2 ×
	/// value + 3.
	/// </summary>
	public enum BestOf
	{
        Three,
        Five,
        Seven,
        Nine,
        Eleven,
        Thirteen,
        Fifteen,
        Seventeen,
        Nineteen,
        TwentyOne,
        TwentyThree
	}

	/// <summary>
	/// Here the numeric value equals the number named, from None = 0 to Eleven = 11.
	/// </summary>
	public enum TimeLimit
	{
		None,
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Eleven
	}
}
