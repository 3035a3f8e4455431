/*
 * Wraps a Unity GameObject and its sprite and renderer components, exposing location, sprite
 * member, opacity, visibility, rotation and shader setters. Every location setter funnels into
 * SetLocVector, which rounds up to a whole unit and then shifts back half a unit when Width or
 * Height is odd, so odd-sized sprites sit on half-unit centres. SetMember loads the sprite through
 * Library and, when the sprite size changes, reapplies the current position so that offset matches
 * the new size. Width and Height stay at -1 until a member is first set.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ApprenticeCore
{
    public class DirectorObject
    {
        public int MemberNum;
        public int LibraryNum;
        public GameObject GameObject;
        public int Width, Height;
        public decimal LocX, LocY;

        private SpriteRenderer spriteRenderer;
        private Renderer renderer;

        public DirectorObject(GameObject gameObject, string shaderName = "")
        {
            MemberNum = 0;
            LibraryNum = 0;
            GameObject = gameObject;
            spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
            renderer = GameObject.GetComponent<Renderer>();
            SetShader(shaderName);
            // The -1 also affects placement: in C#, -1 % 2 is -1, so before any member is set
            // SetLocVector adds half a unit instead of subtracting it.
            Width = -1; // -1 = not yet set
            Height = -1;
        }

        private void SetLocVector(Vector3 position)
        {
            // in C# Math.Ceiling triggers on ->next<= whereas Unity trigger on .5
            float tmpX = position.x;
            float tmpY = position.y;
            float tmpZ = position.z;

            // NOTE: include a 0.5f-offset-margin (without that, pixel are sometimes cut off);

            tmpX = (float)Math.Ceiling(tmpX) - (Width % 2 * 0.5f);
            tmpY = (float)Math.Ceiling(tmpY) - (Height % 2 * 0.5f);

            GameObject.transform.position = new Vector3(tmpX, tmpY, tmpZ);
        }

        public void SetLoc(object x, object y)
        {
            float newX = Parser.ParseFloat(x);
            float newY = Parser.ParseFloat(y);
            SetLocVector(new Vector3(newX, newY, GameObject.transform.position.z));
        }

        public void SetLocX(object x)
        {
            float newX = Parser.ParseFloat(x);
            SetLocVector(new Vector3(newX, GameObject.transform.position.y, GameObject.transform.position.z));
        }

        public void SetLocY(object y)
        {
            float newY = Parser.ParseFloat(y);
            SetLocVector(new Vector3(GameObject.transform.position.x, newY, GameObject.transform.position.z));
        }

        void SetLocZ(object z)
        {
            float newZ = Parser.ParseFloat(z);
            SetLocVector(new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, newZ));
        }

        void ResetLoc()
        {
            // Snaps the current position again, which is needed after a size change: x 10.5 stays
            // 10.5 for width 33 but becomes 11 for width 32.
            SetLocVector(GameObject.transform.position);
        }

        public int GetLocX()
        {
            // Rounds up, so an x stored as 10.5 reads back as 11, as does an x set with
            // SetLocX(10.2) on an odd-width sprite.
            return (int)Math.Ceiling(GameObject.transform.position.x);
        }

        public int GetLocY()
        {
            return (int)Math.Ceiling(GameObject.transform.position.y);
        }

        public int GetLocTop()
        {
            // Adds half the height before rounding up: y 100.5 with Height 33 gives 117.
            return (int)Math.Ceiling(GameObject.transform.position.y + Height/2.0f);
        }

        public void SetMember(int memberNr, int libraryNr = 0)
        {
            // A library number of 0 means keep the current library.
            if (libraryNr == 0)
            {
                libraryNr = LibraryNum;
            }
            // A zero is only logged; the sprite lookup below still runs with it.
            if (libraryNr == 0 || memberNr == 0)
            {
                Debug.Log(string.Format("Library/member number is 0! ({0} :: {1})", libraryNr, memberNr));
            }
            // An unchanged library/member pair skips the lookup, so repeated calls leave the
            // sprite and position untouched.
            if (memberNr != MemberNum || libraryNr != LibraryNum)
            {
                LibraryNum = libraryNr;
                MemberNum = memberNr;
                spriteRenderer.sprite = Library.GetSpriteFromLibMem(libraryNr, memberNr);
                int width = (int)spriteRenderer.sprite.rect.width;
                int height = (int)spriteRenderer.sprite.rect.height;
                // Only a real size change triggers re-snapping, since the half-unit offset depends
                // on width and height parity.
                if (Width != width || Height != height)
                {
                    Width = width;
                    Height = height;
                    ResetLoc();
                }
            }
        }

        public void SetBlend(int opacity)
        {
            // Opacity is ignored for materials using the RemoveColor shader that SetShader
            // installs.
            if (!spriteRenderer.material.shader.name.Contains("Remove"))
            {
                Color color = spriteRenderer.material.color;
                // Maps 0–100 to alpha 0–1, e.g. 40 becomes 0.4; no clamping is done here.
                color.a = opacity / 100.0f;
                spriteRenderer.material.color = color;
            }
        }

        public int GetBlend()
        {
            // Truncates rather than rounds: alpha 0.499 returns 49.
            return (int)(spriteRenderer.material.color.a * 100);
        }

        public void SetVisibility(bool visible)
        {
            GameObject.SetActive(visible);
        }

        public bool GetVisibility()
        {
            return GameObject.activeSelf;
        }

        public float GetRotation()
        {
            return GameObject.transform.rotation.eulerAngles.z;
        }

        public void SetRotation(float angle) // in degrees
        {
            // The angle is absolute, so calling SetRotation(90) twice leaves the object at 90
            // degrees, not 180.
            GameObject.transform.rotation = new Quaternion(); // reset
            GameObject.transform.Rotate(new Vector3(0, 0, angle));
        }

        public void SetShader(string shaderName)
        {
            if (shaderName != "")
            {
                string colorName = "";
                if (shaderName.StartsWith("Remove"))
                {
                    // For example "RemoveGreen" gives colorName "Green" and the shader
                    // "Custom/RemoveColor".
                    colorName = shaderName.Substring(6);
                    shaderName = "RemoveColor";
                }
                Shader shader = Shader.Find("Custom/" + shaderName);
                if (shader == null)
                {
                    Debug.Log(string.Format("Shader 'Custom/{0}' not found", shaderName));
                }
                else
                {
                    renderer.material.shader = shader;
                }
                // The colour is set even when the shader lookup failed; a suffix other than Black,
                // White or Green leaves colorIn as a default Color with all components zero.
                if (colorName != "")
                {
                    Color colorIn = new Color();
                    switch (colorName)
                    {
                        case "Black": colorIn = new Color(0f, 0f, 0f, 1f); break;
                        case "White": colorIn = new Color(1f, 1f, 1f, 1f); break;
                        case "Green": colorIn = new Color(0.2f, 1f, 0.2f, 1f); break;
                    }
                    renderer.material.SetColor("_ColorIn", colorIn);
                }
            }
        }
    }
}
