/*
 * Bundles ADPCM bytes with the coding data describing them, both kept by reference.
 */
using UnityEngine;

namespace FileExtractor
{
public class AudioInfo
{
	public byte[] ADPCMData;
	public CodingData CodingData;
	public AudioInfo() {}
	public AudioInfo(byte[] ADPCMData, CodingData codingData) {
		this.ADPCMData = ADPCMData;
		this.CodingData = codingData;
	}
}
}
