/*
 * Holds the data for one trick: its id, names, animation speeds, score, repeat and loop flags, and
 * its TrickType. Because the class is Serializable, Unity can save its public fields. The full
 * constructor copies each argument unchanged, while the empty one sets numbers to zero, strings to
 * empty, flags to false and the type to Air.
 */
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
    
    public Trick(int id, string trickName, string animName, bool isRepeatable, bool isLoopable, int trickScore, float animSpeed, float endAnimSpeed, float middleAnimSpeed, TrickType trickType)
    {
        this.id = id;
        this.trickName = trickName;
        this.animName = animName;
        this.isRepeatable = isRepeatable;
        this.isLoopable = isLoopable;
        this.trickScore = trickScore;
        this.animSpeed = animSpeed;
        this.endAnimSpeed = endAnimSpeed;
        this.middleAnimSpeed = middleAnimSpeed;
        this.trickType = trickType;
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
