/*
 * Plain data record for one active object: position and size, animation frame timing, a reload
 * flag, and an untyped parameter list alongside a decimal location list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ApprenticeCore
{
    public class ActiveItem
    {
        public bool mobile;
        public int activeNr;
        public bool reload;
        public int frameDelay;
        public int frameCount;
        public decimal offsetX;
        public decimal offsetY;
        public int width;
        public int height;
        public IList<object> parameters; // speed, loopercount, gravity
        public IList<decimal> location;
    }
}
