/*
 * Serializes an AudioClip as a property-count byte, then its name, sample count, channel count,
 * frequency and the interleaved float sample data. Read consumes these fields in the same order
 * and creates the clip only once the sample data is reached.
 */
#pragma warning disable 0162,0219
using System.ComponentModel;
using System.IO;
using UnityEngine;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type
{
	public ES2_AudioClip() : base(typeof(AudioClip))
	{
		this.key = 25;
	}

	public override void Write(object data, ES2Writer writer)
	{
		AudioClip t = (AudioClip)data;
		// The 5 is the property count that Read loops over.
		writer.Write((byte)5);

		// The buffer holds samples per channel times channels, so a stereo clip of 44100 samples
		// needs 88200 floats.
		float[] samples = new float[t.samples * t.channels];
		t.GetData(samples,0);

		writer.Write(t.name);	// property 0
		writer.Write(t.samples); 	// property 1
		writer.Write(t.channels);	// property 2
		writer.Write(t.frequency); 	// property 3
		writer.Write(samples); 	// property 4
	}

	public override object Read(ES2Reader reader)
	{
		AudioClip val = null;
		string name = string.Empty;
		int samples = 0;
		int channels = 0;
		int frequency = 0;
		
		// Fields are read by position, so a count below 5 returns null because the clip is only
		// created at index 4.
		int count = reader.Read_byte();
		for(int i = 0; i < count; i++)
		{
			switch(i)
			{
				case 0:
					name = reader.Read_string();
					break;
				case 1: //samples
					samples = reader.Read_int();
					break;
				case 2: //channels
					channels = reader.Read_int();
					break;
				case 3: //frequency
					frequency = reader.Read_int();
					break;
				case 4: //samples_data
					val = AudioClip.Create(name,samples,channels,frequency,false);
					val.SetData(reader.ReadArray<float>(new ES2_float()),0);
					break;
				default:
					return val;
			}
		}
		return val;
	}
}
