using UnityEngine;
using System.IO;
using AssemblyCSharp;

public class miza : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(File.Exists(Application.persistentDataPath + "/ii.csx"))
		{
			// Expects the username on the first line and the password on the second.
			string[] inf = File.ReadAllLines (Application.persistentDataPath + "/ii.csx");
			session.CustomerAtTheCurrentSession.Username = inf [0];
			session.CustomerAtTheCurrentSession.Password = inf [1];
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
