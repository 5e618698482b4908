public enum Scenes
{
	SplashScreen,
	MainMenu,
	LevelSelection,
	PlayerSelection,
	LoadingScreen,
	GamePlay
}

public enum AdTypes
{
	NetworkAd,
	CrossPromo,
	Both
}

public enum GameMode
{
	LevelMode,
	SurvivalMode
}

public enum GameState
{
	GamePlaying,
	GamePaused,
	GameResumed,
	GameLoose
}

public enum ItemPurchaseTypes
{
	None,
	LevelBased,
	VirtualItem,
	CurrencyItem
}

public enum SoundType
{
	ButtonPressed,
	MenusMusic,
	GamePlayMusic,
	GameSplash,
	CurrencyItemPurchase,
	VirtualItemPurchased
}
