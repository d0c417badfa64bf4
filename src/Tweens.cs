/*
 * Keeps a static list that maps object names to LeanTween ids. saveTweenId stores a descriptor's
 * id under a name and replaces the id of an existing entry, so each name appears once. The lookups
 * scan the list linearly and return -1 when the name is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

class TweenObj {
	public int tweenId;
	public string objId = string.Empty;

	public TweenObj(string objid, int tweenid)
	{
		objId = objid;
		tweenId = tweenid;
	}
}

public class Tweens : MonoBehaviour
{

	/// <summary>
	/// Static, so entries are shared by all instances, and nothing here removes them.
	/// </summary>
	static List<TweenObj> tweens = new List<TweenObj> ();

	public static void saveTweenId (string objName, LTDescr tweenIdDesc)
	{
		int tweenId = tweenIdDesc.id;
		int tweenIdIndex = getTweenIdIndex (objName);
		if (tweenIdIndex >= 0) {
			tweens [tweenIdIndex].tweenId = tweenId;
		} else {
			tweens.Add (new TweenObj (objName, tweenId));
		}
	}

	public static int getTweenIdIndex (string objName)
	{
		int len = tweens.Count;
		string objId = "";
		for (int i = 0; i < len; i++) {
			TweenObj tweenObj = tweens.ElementAt (i);
			objId = tweenObj.objId;
			if (objId == objName) {
				return i;
			}
		}
		return -1;
	}

	public static int getTweenId (string objName)
	{
		int len = tweens.Count;
		string objId = "";
		for (int i = 0; i < len; i++) {
			TweenObj tweenObj = tweens.ElementAt (i);
			objId = tweenObj.objId;
			if (objId == objName) {
				return tweenObj.tweenId;
			}
		}
		return -1;
	}
}
