/*
 * Keeps the single shared MainStates value that GUIManager's handlers write through the static
 * Instance set in Awake; Start resets it to GAME.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	
    public enum MainStates 
	{ 
		MENU, 
		WEAPONS, 
		GAME, 
		STORE, 
		MISSIONSELECTION, 
		GAMEOVER, 
		PAUSE, 
		MISSIONCOMPLETE, 
		OPTIONS, 
		RECORD, 
		MISSION, 
		QUIT 

	};

    public MainStates mainstate;
    
	private static GameManager instance;

	public static GameManager Instance
	{
		get {return instance;}
	}

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () { 
		mainstate = MainStates.GAME;
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
