/*
 * Picks one of the three axes, X, Y or Z, as a constraint.
 */
using System;

[Serializable]
public enum ConstraintAxis 
{
    X,
    Y,
    Z,
}
