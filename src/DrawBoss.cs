/*
 * Declares three empty KMDrawRange subclasses that add no members of their own.
 */
using UnityEngine;

public class DrawEnemyCreatePos : KMDrawRange
{
}
public class DrawEnemyCreatePosByCampsite: KMDrawRange
{
}
public class DrawMapArea : KMDrawRange
{
}
