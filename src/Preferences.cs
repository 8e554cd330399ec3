/*
 * Holds serializable preference values: old and current tower height and donation totals, a state
 * string, poll timing, the last position and the garravik unlock flag. The constructor starts
 * every number at zero, sets the state to "unknown", and locks garravik.
 */
using System;


[System.Serializable]
public class Preferences
{



    public float oldHeight;
    public float oldDonationCount;
    public float oldDonationsDollars;
    public float towerHeight;
    public float totalDonationsDollars;
    public float totalDonationCount;
    public string state;
    public float pollFrequency;
    public float lastUpdate;
    public bool garravikUnlocked;
    public float lastPosition;

    public Preferences()
    {
        this.oldHeight = 0;
        this.oldDonationCount = 0;
        this.oldDonationsDollars = 0;
        this.towerHeight = 0;
        this.totalDonationsDollars = 0;
        this.totalDonationCount = 0;
        this.state = "unknown";
        this.pollFrequency = 0;
        this.lastUpdate = 0;
        this.garravikUnlocked = false;
        this.lastPosition = 0;
    }
}
