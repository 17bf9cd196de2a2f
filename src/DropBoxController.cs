/*
 * Decides on each map entry whether the drop box object is shown. TryDrop is gated by a
 * level-model flag and the entry count. It then reads an underscore-separated rate string from the
 * level model, overwriting the rate fields in place, so parsed values persist into later calls.
 * Finally it rolls against showRate. Hide turns the box off directly.
 */
using System;
using UnityEngine;

public class DropBoxController : MonoBehaviour {
    public GameObject box;

    public float maxY = 300;
    public float minY = -100;
    public float maxX = 200;
    public float minX = -200;

    private int coinRate = 35;
    private int propRate = 5;
    private int payRate = 30;
    private int giftRate = 30;

    private int showRate = 50;

    private DropType curDropType;

    public void TryDrop(int enterMapTimes, bool isWin)
    {
        // When the level model disables boxes nothing changes, so the box keeps whatever active
        // state it had.
        if (!ModelLevelUIController.ModelLevelImpl.DropBox())
        {
            return;
        }
        // The first entry returns before parsing, also leaving the box untouched.
        if (enterMapTimes == 1)
        {
            return;
        }

        // Second and third entries force the hidden branch whatever the roll.
        var firstShow = false;
        if (enterMapTimes == 2)
        {
            firstShow = true;
            
        }else if (enterMapTimes == 3)
        {
            firstShow = true;
        
        }
        var dropBoxRate = ModelLevelUIController.ModelLevelImpl.GetDropBoxRate();
        if (!string.IsNullOrEmpty(dropBoxRate))
        {
            // Tokens map by position: "40_5_30_25_60" sets coinRate 40 through showRate 60. A
            // shorter string keeps earlier values for the rest, and a token that fails
            // int.TryParse sets its field to 0.
            var array = dropBoxRate.Split('_');
            if (array.Length > 0)
            {
                int.TryParse(array[0], out coinRate);
            }
            if (array.Length > 1)
            {
                int.TryParse(array[1], out propRate);
            }
            if (array.Length > 2)
            {
                int.TryParse(array[2], out payRate);
            }
            if (array.Length > 3)
            {
                int.TryParse(array[3], out giftRate);
            }
            if (array.Length > 4)
            {
                int.TryParse(array[4], out showRate);
            }
        }

        // The box shows when the roll falls below showRate on a later entry.
        if (firstShow || UnityEngine.Random.Range(0, 100) >= showRate)
        {
            // Random.Range(0, 100) yields 0 to 99, so showRate 0 never shows the box and 100 or
            // more always does, except on forced entries.
            box.SetActive(false);
            if (curDropType == DropType.PetGift)
            {
                return;
            }
        }
        else
        {
            box.SetActive(true);
        }
    }

    public void Hide()
    {
        box.SetActive(false);
    }

    private Vector3 getRandomPos()
    {
        // Float Random.Range includes both bounds, so points lie in the minX..maxX by minY..maxY
        // rectangle at z 0.
        return new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 0);
    }
}
