/*
 * Orders the race vehicles by progress and broadcasts their user names in rank order. Start gives
 * every child of checkpointsParent a RankCheckpointInfo index. Once assignVehicals supplies the
 * vehicles, Update re-ranks them each frame and raises rankingEvent every delayBetweenUpdate
 * seconds. The ranking sorts by lap, highest first. Within each lap group it sorts by next
 * checkpoint, highest first, and within each checkpoint group by distance to that checkpoint,
 * nearest first. Each stage writes a new array in which only the chosen slice is reordered.
 */
using UnityEngine;

public class RankCalculatorController : MonoBehaviour
{
    public delegate void RankingEvent(string[] rankNames);
    public static event RankingEvent rankingEvent;

    [HideInInspector]
    public RankOfVehical[] vehicals;
	
	public GameObject checkpointsParent;

    public float delayBetweenUpdate = 1f;

    [HideInInspector]
    public Transform[] indCheckpoint;

    /// <summary>
    /// Countdown in seconds to the next rankingEvent; it is reset to delayBetweenUpdate in Start
    /// and after each broadcast.
    /// </summary>
    float tmpDelay = 1f;
    /// <summary>
    /// Stays false until assignVehicals runs, so Update does nothing before the vehicles are known.
    /// </summary>
    private bool canCalculate;

    void Start()
    {
        // The first pass counts the children so indCheckpoint can be sized. The second pass fills
        // it in the same hierarchy order, so indCheckpoint[i] carries _index i.
        int i = 0;
        foreach (Transform child in checkpointsParent.transform)
        {
            RankCheckpointInfo script = child.gameObject.AddComponent<RankCheckpointInfo>();
            script._index = i;
            i++;
        }
        indCheckpoint = new Transform[i];
        i = 0;
        foreach (Transform child in checkpointsParent.transform)
        {
            indCheckpoint[i] = child;
            i++;
        }

        tmpDelay = delayBetweenUpdate;
    }

    void Update()
    {
        if (canCalculate)
        {
            RankOfVehical[] cRankWiseOrder = rankOfVehicals(vehicals);
            string[] names = new string[cRankWiseOrder.Length];
            for (int i = 0; i < cRankWiseOrder.Length; i++)
            {
                names[i] = cRankWiseOrder[i].userName;
            }

            // The order is computed every frame, but the names are only sent when the countdown
            // expires.
            tmpDelay -= Time.deltaTime;
            if (tmpDelay <= 0f)
            {
                tmpDelay = delayBetweenUpdate;
                if (rankingEvent != null)
                {
                    rankingEvent(names);
                }
            }
        }
    }

    private RankOfVehical[] rankOfVehicals(RankOfVehical[] cVehicals)
    {
        // Lap order is fixed here, and later stages only permute within lap groups, so lap runs
        // can still be found in rankWiseLap while vs is reordered.
        RankOfVehical[] rankWiseLap = sortInLapWiseOrder(cVehicals, true);
        // Each pass sorts a slice of vs in place of the last result, so every pass builds on it.
        RankOfVehical[] vs = rankWiseLap;
        // A start value of -1 tells the first getSameLapIndex call to begin at index 0.
        int lapIndex = -1; int tmpIndex = -1;
        
        // lapRun[1] is the first index past the current run of equal laps, so the loop stops once
        // that run reaches the end of the array.
        do
        {
            int[] lapRun = getSameLapIndex(rankWiseLap, lapIndex);
            tmpIndex = lapIndex;
            lapIndex = lapRun[1];

            // A gap of 1 means the lap group holds a single vehicle, so it needs no ordering. For
            // example, with laps 3,2,2 the first run is [0,1) and distanceBetweenValues(1,-1) is
            // 1, so it is skipped; the second run is [1,3) and gets sorted.
            if (distanceBetweenValues(lapIndex, tmpIndex) == 1)
            {
                
            }
            else
            {
                if (tmpIndex < 0)
                {
                    tmpIndex = 0;
                }
                vs = sortInCheckpointWiseOrder(vs, tmpIndex, lapIndex - 1, true);
                // Checkpoint runs are scanned from the lap group's start and cut at its end.
                int checkpointIndex = tmpIndex; int tmpCheckIndex = -1;

                do
                {
                    int[] checkpointRun = getSameCheckpointIndex(vs, checkpointIndex);
                    tmpCheckIndex = checkpointIndex;
                    checkpointIndex = System.Math.Min(checkpointRun[1], lapIndex);

                    // Ascending order puts the vehicle nearest its next checkpoint first. The loop
                    // ends once at most one vehicle of the lap group is left, because a single
                    // vehicle needs no sorting.
                    vs = sortInDistanceWiseOrder(vs, tmpCheckIndex, checkpointIndex - 1, false);
                } while (checkpointIndex + 1 < lapIndex);
            }
        } while (lapIndex + 1 < rankWiseLap.Length);

        // An empty input comes back empty, and a single vehicle comes back unchanged.
        return vs;
    }

    /// <summary>
    /// Copies the inclusive slice sIndex..eIndex and stores in each vehicle's distance field its
    /// straight-line distance to its next checkpoint. It then sorts that copy and writes it into a
    /// new array in place of the slice, copying the other elements unchanged.
    /// </summary>
    private RankOfVehical[] sortInDistanceWiseOrder(RankOfVehical[] cVehicals, int sIndex, int eIndex, bool inDescending)
    {
        RankOfVehical[] vs = new RankOfVehical[cVehicals.Length];
        RankOfVehical[] refArray = new RankOfVehical[eIndex - sIndex + 1];

        int n = 0;
        for (int i = sIndex; i <= eIndex; i++)
        {
            refArray[n] = cVehicals[i];
            n++;
        }
        
        for (int i = 0; i < refArray.Length; i++)
        {
            // User vehicles are measured from their own transform, other vehicles from their
            // parent's local position.
            if(refArray[i].isUser)
            {
                refArray[i].distance = Vector3.Distance(findCheckpointAt(refArray[i].nextCheckPoint).localPosition, refArray[i].transform.localPosition);
            }
            else
            {
                Transform parent = refArray[i].transform.parent;
                refArray[i].distance = Vector3.Distance(findCheckpointAt(refArray[i].nextCheckPoint).localPosition, parent.localPosition);
            }
        }

        System.Array.Sort<RankOfVehical>(refArray, (x, y) => x.distance.CompareTo(y.distance));

        //first part
        for (int i = 0; i < sIndex; i++)
        {
            vs[i] = cVehicals[i];
        }

        //second part
        if (inDescending)
        {
            int m = refArray.Length - 1;
            for (int j = sIndex; j <= eIndex; j++)
            {
                vs[j] = refArray[m];
                m--;
            }
        }
        else
        {
            int m = 0;
            for (int j = sIndex; j <= eIndex; j++)
            {
                vs[j] = refArray[m];
                m++;
            }
        }

        //third part
        for (int i = eIndex + 1; i < cVehicals.Length; i++)
        {
            vs[i] = cVehicals[i];
        }

        return vs;
    }

    /// <summary>
    /// Does a linear search by RankCheckpointInfo index. An index with no match, such as the -1
    /// that RankOfVehical sets on crossing the lap line, resolves to the first checkpoint.
    /// </summary>
    private Transform findCheckpointAt(int cIndex)
    {
        for(int i = 0;i < indCheckpoint.Length;i++)
        {
            if(indCheckpoint[i].gameObject.GetComponent<RankCheckpointInfo>()._index == cIndex)
            {
                return indCheckpoint[i];
            }
        }

        return indCheckpoint[0];
    }

    /// <summary>
    /// Returns {nextCheckPoint of the run, first index past the run}, scanning from cIndex, or from
    /// 0 when cIndex is -1. For example, checkpoints 5,5,4 scanned from 0 give {5,2}, and an empty
    /// array gives {-1,0}.
    /// </summary>
    private int[] getSameCheckpointIndex(RankOfVehical[] cVehicals, int cIndex)
    {
        int[] cArrays = new int[2];
        int checkpoint = -1; int reachIndex = 0;
        if (cIndex == -1)
        {
            if (cVehicals.Length > 0)
            {
                checkpoint = cVehicals[0].nextCheckPoint;
                reachIndex = 0;
                for (; reachIndex < cVehicals.Length; reachIndex++)
                {
                    if (cVehicals[reachIndex].nextCheckPoint != checkpoint)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            if (cVehicals.Length > 0)
            {
                checkpoint = cVehicals[cIndex].nextCheckPoint;
                reachIndex = cIndex;
                for (; reachIndex < cVehicals.Length; reachIndex++)
                {
                    if (cVehicals[reachIndex].nextCheckPoint != checkpoint)
                    {
                        break;
                    }
                }
            }
        }

        cArrays[0] = checkpoint;
        cArrays[1] = reachIndex;

        return cArrays;
    }

    /// <summary>
    /// Uses the same slice-and-merge pattern as sortInDistanceWiseOrder, keyed on nextCheckPoint;
    /// inDescending reverses the ascending sort so the highest checkpoint comes first.
    /// </summary>
    private RankOfVehical[] sortInCheckpointWiseOrder(RankOfVehical[] cVehicals, int sIndex, int eIndex, bool inDescending)
    {
        RankOfVehical[] vs = new RankOfVehical[eIndex - sIndex + 1];

        int n = 0;
        for (int i = sIndex; i <= eIndex; i++)
        {
            vs[n] = cVehicals[i];
            n++;
        }
        System.Array.Sort<RankOfVehical>(vs, (x, y) => x.nextCheckPoint.CompareTo(y.nextCheckPoint));

        RankOfVehical[] newVehicals = new RankOfVehical[cVehicals.Length];
        //first part
        for (int i = 0; i < sIndex; i++)
        {
            newVehicals[i] = cVehicals[i];
        }

        if (inDescending)
        {
            int m = vs.Length - 1;
            for (int j = sIndex; j <= eIndex; j++)
            {
                newVehicals[j] = vs[m];
                m--;
            }
        }
        else
        {
            int m = 0;
            for (int j = sIndex; j <= eIndex; j++)
            {
                newVehicals[j] = vs[m];
                m++;
            }
        }

        for (int i = eIndex + 1; i < cVehicals.Length; i++)
        {
            newVehicals[i] = cVehicals[i];
        }

        return newVehicals;
    }

    /// <summary>
    /// A negative previous index is the -1 start marker and counts as 0, so (2,-1) gives 2.
    /// </summary>
    private int distanceBetweenValues(int cIndex, int pIndex)
    {
        if (pIndex < 0)
        {
            pIndex = 0;
        }

        return cIndex - pIndex;
    }

    /// <summary>
    /// Lap counterpart of getSameCheckpointIndex: it returns {currentLap of the run, first index
    /// past it}, so laps 3,3,2 scanned from -1 give {3,2}.
    /// </summary>
    private int[] getSameLapIndex(RankOfVehical[] cVehicals, int cIndex)
    {
        int[] cArrays = new int[2];
        int lap = -1; int reachIndex = 0;
        if (cIndex == -1)
        {
            if (cVehicals.Length > 0)
            {
                lap = cVehicals[0].currentLap;
                reachIndex = 0;
                for (; reachIndex < cVehicals.Length; reachIndex++)
                {
                    if (cVehicals[reachIndex].currentLap != lap)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            if (cVehicals.Length > 0)
            {
                lap = cVehicals[cIndex].currentLap;
                reachIndex = cIndex;
                for (; reachIndex < cVehicals.Length; reachIndex++)
                {
                    if (cVehicals[reachIndex].currentLap != lap)
                    {
                        break;
                    }
                }
            }
        }

        cArrays[0] = lap;
        cArrays[1] = reachIndex;

        return cArrays;
    }

    private RankOfVehical[] sortInLapWiseOrder(RankOfVehical[] cVehicals, bool lapInDescending)
    {
        // Array.Sort reorders the passed array in place, which here is the vehicals field, leaving
        // it in ascending lap order. The descending result is a reversed new copy.
        System.Array.Sort<RankOfVehical>(cVehicals, (x, y) => x.currentLap.CompareTo(y.currentLap));
        if (lapInDescending)
        {
            RankOfVehical[] vs = new RankOfVehical[cVehicals.Length];
            for (int i = 0; i < cVehicals.Length; i++)
            {
                vs[i] = cVehicals[cVehicals.Length - 1 - i];
            }
            cVehicals = vs;
        }

        return cVehicals;
    }

    /// <summary>
    /// Stores the caller's array reference itself and enables ranking from the next Update.
    /// </summary>
    public void assignVehicals(RankOfVehical[] cVehicals)
    {
        this.vehicals = cVehicals;
        canCalculate = true;
    }
}
