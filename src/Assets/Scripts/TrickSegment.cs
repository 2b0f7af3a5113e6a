/*
 * Serializable holder for one trick segment's flip and spin counts and trick list; the
 * parameterless constructor gives zeros, an empty list and isPopulated false.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TrickSegment {
	public int numFrontflips;
	public int numBackflips;
	public int numSpins;

	public List<Trick> tricks;
	
	public bool isPopulated;

	public TrickSegment (int numFrontflips, int numBackflips, int numSpins, List<Trick> tricks, bool isPopulated) {
		this.numFrontflips = numFrontflips;
		this.numBackflips = numBackflips;
		this.numSpins = numSpins;
		// Keeps the caller's list reference rather than a copy.
		this.tricks = tricks;
		this.isPopulated = isPopulated;
	}
	
	public TrickSegment () {
		numFrontflips = 0;
		numBackflips = 0;
		numSpins = 0;
		tricks = new List<Trick>();
		isPopulated = false;
	}
}
