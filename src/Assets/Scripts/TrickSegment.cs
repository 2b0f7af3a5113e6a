using System;
using System.Collections.Generic;

[Serializable]
public class TrickSegment {
	public int numFrontflips;
	public int numBackflips;
	public int numSpins;

	public List<Trick> tricks;
	
	public bool isPopulated;

	public TrickSegment (int p0, int p1, int p2, List<Trick> p3, bool p4) {
		numFrontflips = p0;
		numBackflips = p1;
		numSpins = p2;
		tricks = p3;
		isPopulated = p4;
	}
	
	public TrickSegment () {
		numFrontflips = 0;
		numBackflips = 0;
		numSpins = 0;
		tricks = new List<Trick>();
		isPopulated = false;
	}
}
