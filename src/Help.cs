/*
 * Picks localized help texts from the tables in Local, reading column 1 for English, or column 2
 * when Local.lng is "ru".
 */
using UnityEngine;

public class Help : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public static string getRandomHelp() {
		string[,] target = Local.help;
		int xmin = target.GetLowerBound (0);
		int xmax = target.GetUpperBound (0);
		// Integer Random.Range excludes its upper bound, so xmax+1 lets the last tip be picked
		// too.
		int x = Random.Range(xmin,xmax+1);
		int langID = 1;
		if(Local.lng=="ru") langID = 2;
		return target[x,langID];
	}
	
	public static string getHelpPage(int page) {
		string[,] target = Local.helpFull;
		int langID = 1;
		if(Local.lng=="ru") langID = 2;
		// page is a zero-based row index; a value outside 0..9 throws.
		return target[page,langID];
	}
}
