using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using ApprenticeCore;
using Assets.Scripts; // (often used) example: MarvinTemp.Constant constant = new MarvinTemp.Constant();

/// <summary>
/// Test scene: moves and animates the Marvin object, shows two extracted sprites, and plays
/// extracted audio on key presses.
/// </summary>
public class onExitFrame : MonoBehaviour {

	// game objects
	public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();

	// debug marvin
	public MarvinTemp marvin;
	public GameObject goMarvin;
	public int goMarvinWidth;
	public int goMarvinHeight;

	// test: loadBitmap
	private int frameCount;

	// loaded file audio
	public IList<FileExtractor.Asset> lstAssets;

	// Use this for initialization
	private void Start () {

		// Lingo related: puppetTempo
		Functions.SetFrameTempo();

		// test: loadBitmap
		frameCount = 0;

		// start debug marvin
		marvin = new MarvinTemp(1, false);
		// If no object named Marvin exists, FixedUpdate runs only the key tests.
		goMarvin = GameObject.Find("Marvin");
		goMarvinWidth = 0;
		if (goMarvin != null)
		{
			// shader
			SetShader(goMarvin, "RemoveGreen");
		}

		// start marvin fireball
		GameObject goFireball = Functions.CreateGameObject(15);
		dctSprite.Add(15, new DirectorObject(goFireball, ""));
		dctSprite[15].SetMember(2, 9); // fire//button1Flame256.bmp
		dctSprite[15].SetLoc(192, 140);
		dctSprite[15].SetVisibility(true);
		// shader
		dctSprite[15].SetShader("RemoveGreen");
		dctSprite[15].SetShader("RemoveBlack");

		// get ScreenView gameobject and look for components
		GameObject goScreenView = GameObject.Find("ScreenView");
		if (goScreenView != null)
		{
			// shader
			SetShader(goScreenView, "RemoveWhite");
		}

		// load file audio
		IList<string> lstErrors = new List<string>();
		lstAssets = FileExtractor.Program.StartExtractor("EXTRACTOR_KEY_PLACEHOLDER", "factory.rtf", ref lstErrors);

		// display errors
		if (lstErrors.Count > 0)
			Functions.SetText("txtFeedback", string.Join("\r\n", lstErrors)); // specific

		// emulate Lingo's sprite 16
		GameObject goTest = Functions.CreateGameObject(16);
		dctSprite.Add(16, new DirectorObject(goTest, ""));
		dctSprite[16].SetMember(2, 9); // kobold1.png
		dctSprite[16].SetLoc(122, 80);
		dctSprite[16].SetVisibility(true);
		// shader
		dctSprite[16].SetShader("RemoveBlack");

		// set sound
		DirectorSound.GameObject = new GameObject("Sound");

	}

	// Update is called once per frame
	private void FixedUpdate () {

		if (goMarvin != null)
		{
			// add frames
			frameCount++;
			// Y swings 40..240 with cos(frame/100). X runs -30..388 and wraps every 210 frames.
			float nextX = 0, nextY = 0, nextZ = goMarvin.transform.position.z;

			// test: loadBitmap
			// move y
			nextY = 140 + 100 * (float)System.Math.Cos((frameCount / 100f));

			// move x
			nextX = frameCount * 2 % 420 - 30;

			// correct for water waves!
			nextX = (float)Math.Round(nextX);
			// Positions are whole units, plus half a unit for odd sizes, so a centered sprite's
			// edges still land on whole units.
			nextY = (float)Math.Round(nextY);
			nextZ = (float)Math.Round(nextZ);

			// handle odd widths or heights!
			if (goMarvinWidth % 2 > 0)
				nextX += 0.5f;
			if (goMarvinHeight % 2 > 0)
				nextY += 0.5f;

			goMarvin.transform.position = new Vector3(nextX, nextY, nextZ);

		}

		if (goMarvin != null)
		{
			// marvin animation
			marvin.animation.frameCount = marvin.animation.frameCount + 1;

			// specific
			int nextStartCastNr = 2; // stairs on
			int nextEndCastNr = 9; // stairs up
			if (marvin.animation.startCastNr != nextStartCastNr)
			{
				// restet animation
				marvin.animation.frameCount = 2000;
			}
			marvin.animation.startCastNr = nextStartCastNr;
			marvin.animation.endCastNr = nextEndCastNr;

			if (marvin.animation.frameCount >= marvin.animation.frameDelay)
			{
				marvin.animation.frameCount = 0;
				// Casts cycle 2..9; an out-of-range current cast restarts at 2.
				bool blnOutside = (marvin.animation.currCastNr < marvin.animation.startCastNr || marvin.animation.currCastNr > marvin.animation.endCastNr);
				int nextCastNr = -1;
				marvin.animation.frameDelay = 5; // specific

				// prevent jumping vertically
				marvin.animation.offsetYnext = 4;

				// make sure Marvin can't directly jump again
				marvin.jump.jumpTime = marvin.constant.jumpDelay;

				// outside range or last frame
				if (blnOutside || marvin.animation.currCastNr == marvin.animation.endCastNr)
					nextCastNr = marvin.animation.startCastNr;
				else
					nextCastNr = marvin.animation.currCastNr + 1;

				// set cast nr
				marvin.animation.currCastNr = nextCastNr;

				// get next Marvin sprite
				string m = string.Format("level1-batch 2-3 - {0}", nextCastNr);
				// Loads "TileSet1/level1-batch 2-3 - N" from Resources. Its size feeds the
				// half-unit correction on the next tick.
				Sprite s = (Sprite)Resources.Load(string.Format("{0}/{1}", "TileSet1", m), typeof(Sprite));
				if (s != null)
				{
					goMarvin.GetComponent<SpriteRenderer>().sprite = s;
					goMarvinWidth = (int) s.rect.width;
					goMarvinHeight = (int)s.rect.height;
				}
				else
				{
					// create message
					Debug.Log("s == null: " + string.Format("{0}/{1}", "TileSet1", m));
				}
			}
		}

		if (goMarvin != null)
		{
			// rotate

			// forward >> Z-positive
			int nextRotation = (int)goMarvin.transform.rotation.eulerAngles.z + 6;

			// reset z-axis to zero becomes absolute
			goMarvin.transform.rotation = new Quaternion();
			goMarvin.transform.Rotate(new Vector3(0, 0, nextRotation));
		}

		// tests
		if (Input.GetKeyDown(KeyCode.N))
		{
			// Needs lstAssets to hold at least 17 entries.
			Debug.Log(string.Format("Read file: {0}", lstAssets[16].FileName)); // 19 = ko3.aiff / 29 = j9.smp
			// sprite 16
			dctSprite[16].GameObject.GetComponent<SpriteRenderer>().sprite = lstAssets[13].SpriteData;
		}
		if (Input.GetKeyDown(KeyCode.U))
		{
			// Needs at least one asset; an empty list gives index -1.
			int i = lstAssets.Count - 1;
			Debug.Log(string.Format("Read file: {0}", lstAssets[i].FileName)); // 19 = ko3.aiff / 29 = j9.smp

			// sound
			AudioClip audioClip = lstAssets[i].AudioData;

			// deze mag niet via de sound manager want dan wordt het belangrijk geluid weggedraaid door spot beats
			DirectorSound.Channels[1].AudioSource.volume = 1;
			DirectorSound.Channels[1].AudioSource.panStereo = 0;
			DirectorSound.Channels[1].AudioSource.PlayOneShot(audioClip);

		}

	}

	/// <summary>
	/// "RemoveX" becomes shader Custom/RemoveColor with _ColorIn set to X. The object must have a
	/// SpriteRenderer. A missing shader is only logged, but the color is still set on the current
	/// material. Any suffix other than Black, White or Green leaves _ColorIn at the default Color,
	/// all zeros.
	/// </summary>
	private void SetShader(GameObject gameObject, string shaderName)
	{
		// shader part 1
		string colorNr = "";
		if (shaderName.StartsWith("Remove"))
		{
			colorNr = shaderName.Substring(6); // length of 'Remove'
			shaderName = "RemoveColor";
		}

		// Find a pixel-art friendly shader!
		Shader shader = Shader.Find("Custom/" + shaderName);

		// shader part 1
		SpriteRenderer s = gameObject.GetComponent<SpriteRenderer>();
		if (shader == null)
		{
			// create message
			Debug.Log(string.Format("Shader 'Custom/{0}' not found", shaderName));
		}
		else
		{
			s.material.shader = shader;
		}

		// shader part 2
		if (colorNr != "")
		{
			Color color = new Color();
			switch (colorNr)
			{
				case "Black":
					color = new Color(0f, 0f, 0f, 1f);
					break;
				case "White":
					color = new Color(1f, 1f, 1f, 1f);
					break;
				case "Green":
					color = new Color(0.2f, 1f, 0.2f, 1f);
					break;
			}
			s.material.SetColor("_ColorIn", color);
		}
	}

}
