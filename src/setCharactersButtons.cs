/*
 * Keeps the character-select toggles in step with data_exchange. Start switches on the toggle of
 * the active character, and the public setters make the matching entry of characters_list active.
 */
using UnityEngine;

public class setCharactersButtons : MonoBehaviour {
	data_exchange data;
	public GameObject[] buttons;


	// Use this for initialization
	void Awake () {
		data = FindObjectOfType<data_exchange>();
	}
	void Start () {

		// The toggles in buttons are ordered Lady, Racer, Giant, Skullman; any other name leaves
		// every toggle as it is.
		switch (data.CharacterActive.Name) {
		case "Lady":
			buttons [0].GetComponent<UIToggle>().value = true;
			
			break;
			
		case "Racer":
			buttons [1].GetComponent<UIToggle>().value = true;
			
			break;
			
		case "Giant":
			buttons [2].GetComponent<UIToggle>().value = true;
			
			break;
			
		case "Skullman":
			buttons [3].GetComponent<UIToggle>().value = true;
			
			break;
		}



	}
	void setCharacter(string name)
	{
		// The first entry with a matching Name wins; with no match the active character stays
		// unchanged.
		foreach (character_equipment ce in data.characters_list) {
			if(ce.Name == name)
			{
				data.CharacterActive = ce;
				break;
			}
		}
	}
	
	public void setLady()
	{
		setCharacter ("Lady");
	}

	public void setRacer()
	{
		setCharacter ("Racer");
	}

	public void setGiant()
	{
		setCharacter ("Giant");
	}
	
	public void setSkullman()
	{
		setCharacter ("Skullman");
	}
	
}
