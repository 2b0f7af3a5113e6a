using UnityEngine;
using System;

[Serializable]
public class Trick
{
    //the following are all variables of the trick. id, trickName, etc.
    public int id;
    public string trickName;
    public string animName;
    public bool isRepeatable;
    public bool isLoopable;
    public int trickScore;
    public float animSpeed;
    public float endAnimSpeed;
    public float middleAnimSpeed;
    public TrickType trickType;
    
    public Trick(int p0, string p1, string p2, bool p3, bool p4, int p5, float p6, float p7, float p8, TrickType p9)
    {
        this.id = p0;
        this.trickName = p1;
        this.animName = p2;
        this.isRepeatable = p3;
        this.isLoopable = p4;
        this.trickScore = p5;
        this.animSpeed = p6;
        this.endAnimSpeed = p7;
        this.middleAnimSpeed = p8;
        this.trickType = p9;
    }

    public Trick()
    {
        this.id = 0;
        this.trickName = "";
        this.animName = "";
        this.isRepeatable = false;
        this.isLoopable = false;
        this.trickScore = 0;
        this.animSpeed = 0;
        this.endAnimSpeed = 0;
        this.middleAnimSpeed = 0;
        this.trickType = TrickType.Air;
    }
}
