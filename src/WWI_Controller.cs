/*
 * Keeps the wrong-way arrow at the next point along an ordered list. Start numbers each point and
 * adds a WWI_BoxInfo carrying that number to its in and out boxes. WWI_Vehical's triggers then
 * call pointToNextPoint or pointToPreviousPoint, which move currentPoint and place the arrow at
 * that point's outSide or inSide.
 */
using UnityEngine;

// Wrong Way Indication

[System.Serializable]
public class WWI_Point
{
    public int _index;
    public BoxCollider inBox;
    public BoxCollider outBox;
    public GameObject inSide;
    public GameObject outSide;
}

public class WWI_Controller : MonoBehaviour
{
    public WWI_Point[] points;
    public GameObject arrow;

    public int currentPoint = -1;		// -1 Indicate Start Pos

	// Use this for initialization
	void Start ()
    {
        for(int i = 0;  i < points.Length; i++)
        {
            points[i]._index = i;
            WWI_BoxInfo inBoxInfo = points[i].inBox.gameObject.AddComponent<WWI_BoxInfo>();
            inBoxInfo._index = i;
            WWI_BoxInfo outBoxInfo = points[i].outBox.gameObject.AddComponent<WWI_BoxInfo>();
            outBoxInfo._index = i;
        }
	}


    // Update is called once per frame
    void Update ()
    {	
	}

    public void restartWWI()
    {
        currentPoint = -1;
        pointToNextPoint(0);
    }

    public void pointToNextPoint(int cBoxIndex)
    {
        if (currentPoint + 1 < points.Length)
        {
            // Advances only from the start position, or when the exited box belongs to the current
            // point, and never past the last point. For example, at point 2, leaving point 2's out
            // box moves the arrow to point 3.
            if (currentPoint == -1 || points[currentPoint]._index == cBoxIndex)
            {
                currentPoint++;
                arrow.GetComponent<ArrowAnim>().setLocation(points[currentPoint].outSide.transform);
            }
        }
    }

    public void pointToPreviousPoint()
    {
        if (currentPoint - 1 >= 0)
        {
            currentPoint--;
            arrow.GetComponent<ArrowAnim>().setLocation(points[currentPoint].inSide.transform);
        }
    }
}
