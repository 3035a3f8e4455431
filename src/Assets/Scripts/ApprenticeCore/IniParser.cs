using UnityEngine;
using System.Collections;

namespace ApprenticeCore
{

public class Ini {
	/// <summary>
	/// keys, vals and comments are parallel lists: index i in each belongs to the same entry, so
	/// every change must touch all three.
	/// </summary>
	public ArrayList keys = new ArrayList();
	private ArrayList vals = new ArrayList();
	private ArrayList comments = new ArrayList();
	
	/*constructor*/
	public Ini(string file) {
		Load(file);
	}
	
	/*Sets a new value for a key (or add a new key)*/
	public void Set(string key, string val) {
		Set(key, val, "");
	}

	/*Sets a new value for a key (or add a new key)*/
	public void Set(string key, string val, string comment) {
		key = key.Trim();
		val = val.Trim();
		comment = comment.Trim();
		
		for (int i = 0; i < keys.Count; i++) {
			if (keys[i].Equals(key)) {
				vals[i] = val;
				comments[i] = comment;
				return;
			}
		}
		
		keys.Add(key);
		vals.Add(val);
		comments.Add(comment);
	}
	
	/*Gets the value of the input key, if the key is not found an empty string is returned*/
	public string Get(string key) {
		for (int i = 0; i < keys.Count; i++) {
			if (keys[i].Equals(key)) {
				return vals[i].ToString(); 
			}
		}
		return "";
	}

	/*Deletes a given Key*/
	public void Remove(string key)
	{
		for (int i = 0; i < keys.Count; i++)
		{
			if (keys[i].Equals(key))
			{
				keys.RemoveAt(i);
				vals.RemoveAt(i);
				comments.RemoveAt(i);
				return;
			}
		}
		Debug.LogWarning("Key not found");
	}
	
	/*Saves a ini-file to the file indicated by 'file'*/
	public void Save(string file) {
		System.IO.StreamWriter sw = new System.IO.StreamWriter(file);
		for (int i = 0; i < keys.Count; i++) {
			string s = "";
			if (comments[i].Equals("")) {
				s = string.Format("{0} = {1}", keys[i], vals[i]);
			} else {
				s = string.Format("{0} = {1} //{2}", keys[i], vals[i], comments[i]);
			}
			sw.WriteLine(s);
		}
		sw.Close();
	}
	
	/*Loads an ini-file*/
	public void Load(string file) {
		// Fresh lists make Load replace earlier entries; a missing or unreadable file leaves the
		// object empty.
		keys = new ArrayList();
		vals = new ArrayList();
		comments = new ArrayList();
		
		string line = "";
		int pos = 0;
		int comment = 0;
		try { 
			using (System.IO.StreamReader sr = new System.IO.StreamReader(file)) {
				while ((line = sr.ReadLine()) != null)
				{
			       pos = line.IndexOf("="); 
			       comment = line.IndexOf("//");
			       // Needs an '=' past the first character, and any "//" after it; a "//" before
			       // '=' skips the line as a comment.
			       if (pos > 0 && (comment == -1 || comment > pos)) {
			           string k = line.Substring(0, pos);
			           string v;
			           string c;
			           if (comment != -1) {
			               // From "a = 1 //x": key "a ", value " 1 ", comment "x"; Set trims them.
			               v = line.Substring(pos + 1, comment - (pos + 1));
			               c = line.Substring(comment + 2);
			           } else {
			               v = line.Substring(pos + 1);
			               c = "";
			           }
			           // A repeated key overwrites, so the last line wins.
			           Set(k,v,c);
			       }
			   }
			}
		} catch (System.IO.IOException ex) {
			Debug.Log(string.Format("Error opening '{0}'", file));
			Debug.LogWarning(ex);
		}
	}
}
}
