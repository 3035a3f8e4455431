/*
 * Sound data containers: SoundUnit has raw bytes and a parameter list, and SoundParameter extends
 * SoundGroup, so each parameter carries its own 112-byte SampleAudio buffer and a nested list that
 * starts null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{

public class SoundUnit
{
	public byte[] SD;
	public IList<SoundParameter> SP = new List<SoundParameter>();

}

public class SoundGroup
{
	public IList<SoundParameter> SP;
	public byte[] SampleAudio = new byte[112];
}

public class SoundParameter : SoundGroup
{
	public byte F;
	public byte R;
}
}
