using UnityEngine;

// State shared by the whole game
public static class GlobalParam {

	// Game steps; scripts read nowStep, StepController hands nextStep on to it
	public enum STEP { TITLE, TURTREAL, GAMESTANDBY, GAME, GAMEEND }
	public static STEP nowStep = STEP.TITLE;
	public static STEP nextStep = STEP.TITLE;

	// Row of the tables below
	public static int difficulty = 0;

	// Aircraft alive, and the cap for each difficulty
	public static int airForceCount = 0;
	public static int[] airFoceMaxCount = { 3, 4, 5 };
	// Front spawn lanes (x) [difficulty, lane]
	public static float[,] starPos = { { -20f, 0f, 20f }, { -30f, 0f, 30f }, { -40f, 0f, 40f } };
	// Back attacker lanes (x) [lane]
	public static float[] randingPos = { -30f, 0f, 30f };
	// Spawn percent of each aircraft prefab [difficulty, prefab]; each row sums to 100
	public static float[,] airFoceGeneratePar = { { 60f, 30f, 10f }, { 50f, 30f, 20f }, { 40f, 30f, 30f } };
	// Prefab indices of the back attackers
	public static int[] backAttackObj = { 2 };

	// [enemy, name / back attack "on" or "off" / "Air" or "Ground"]; rows 0 and 1 are foot soldiers, row 2 the tank
	public static string[,] enemyName = {
		{ "Soldier", "off", "Ground" },
		{ "Gunner", "off", "Ground" },
		{ "Tank", "off", "Ground" },
		{ "Fighter", "off", "Air" },
		{ "Helicopter", "off", "Air" },
		{ "BackFighter", "on", "Air" },
	};
	// [enemy, hardness / move type / move speed / attack type]
	public static float[,] enemyParam = {
		{ 1f, 2f, 3f, 0f },
		{ 1f, 7f, 3f, 0f },
		{ 10f, 1f, 4f, 1f },
		{ 3f, 1f, 20f, 1f },
		{ 5f, 4f, 5f, 1f },
		{ 3f, 3f, 10f, 1f },
	};

	// Enemies destroyed: the score
	public static int destroyCount = 0;
	// Lock-on slots
	public static int maxLockNum = 5;
	public static GameObject[] lockTarget = new GameObject[maxLockNum];

	public static int money = 0;
	// Combo
	public static int conboCount = 0;
	public static int maxComboCount = 0;
	// Seconds left
	public static float gameTime = 60f;
	// Distance driven
	public static float distance = 0f;
	public static int missileMaxCount = 0;
	// Treasure bonus total
	public static int bunas = 0;
}
