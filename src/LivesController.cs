using UnityEngine;
using System;
public static class LivesController	// Static class that includes all logic to do with lives to keep it centralized. This class has no "Update" method on it but doesn't need one.
{
    /// <summary>
    /// Regeneration period in minutes; GetLifeIntervalInSystemTicks scales it to file-time ticks,
    /// so changing it changes both the regen wait and the countdown display.
    /// </summary>
    private static long lifeIntervalMinutes = 20;

    private static long GetLifeIntervalInSystemTicks()
    {   //one life regenerates every 20 minutes. Get time of next life as current time + 20 minutes
        // File times count 100-nanosecond ticks: 20 min * 60 s * 1000 ms * 10000 ticks/ms =
        // 12,000,000,000 ticks.
        return lifeIntervalMinutes * 60 * 1000 * 10000;
    }

    //called to update the system. This checks the time, and any lives that have been regenerated since they were last "checked" will be awarded.
    public static void UpdateLives()	// Must be called in PersistentData or other high-clientage every-frame script.
    {
		// Check how many lives we have regenerated and award them accordingly!
		
		
		if (SaveGameData.iLives < PersistentData.iMaxLives)	// Only bother to update the time dependancies if we have room for lives.
		{
		
		// A zero timestamp still yields the interval here, not zero, so the nextTime != 0 check
		// below does not filter an unset timestamp.
		long nextTime = GetTimeOfNextLife();	// Gets the time when our next life will regenerate
		long curTime = System.DateTime.Now.ToFileTime(); // gets the current time
		if (nextTime != 0 && curTime >= nextTime)	// Check we actually have a time and it passed!
		{
            long dif = curTime - nextTime;	// use the long type because file times are counted in 100-nanosecond ticks.
			// Always true after the outer curTime >= nextTime check; a clock set backwards simply
			// fails that outer test and awards nothing.
			if (dif >= 0){	// Safety check - test that time went forwards and is not a cheating player.
                if (dif > GetLifeIntervalInSystemTicks())	// Check that the difference in time is more than ONE life being regenerated.
                {
                    // One life is due at nextTime, plus one per full interval after it. With a 20
                    // min interval, 50 minutes late gives floor(50/20) + 1 = 3 lives.
                    int numberOfLivesRestored = (int) (Mathf.Floor((dif / GetLifeIntervalInSystemTicks()))) + 1;	// We have to do this if we have been inactive for more than two lives worth of time.
                    // Passing true restarts the clock from now, so leftover time beyond the last
                    // whole interval is dropped.
                    AddMultipleLives(numberOfLivesRestored, true);
                } else
                {
                    // Also reached when dif is exactly one interval, which awards one life, not
                    // two.
                    AddSingleLife(true);
                }
				
			}
		}
		}

    }
    
    //Lose a life. Instantly reduces total count.
    public static void LoseALife()
	{
        
        // Set timestamp to right now for starting regeneration process, if we were already full
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
            // Only when full does the clock start here; if already regenerating, the running timer
            // is kept so the pending life is not delayed.
            PersistentData.m_LifeTimeStamp = System.DateTime.Now.ToFileTime();	// Get current time to base clock of
        }
        
        
        
        
        // Saves even when lives were already 0, and the loss event is still sent.
        SaveGameData.iLives = Mathf.Max(SaveGameData.iLives - 1, 0);    //Assures that lives can't be <0
        SaveSystem.SaveGame();
        
        // Shout for analytics server
        System.Collections.Generic.Dictionary<string, string> data = new System.Collections.Generic.Dictionary<string, string>();
        // Reports the last level played at the moment of loss; it is read after the save, so it is
        // whatever that field holds then.
        data.Add("level", SaveGameData.iLastLevelPlayed.ToString());
        Parse.ParseAnalytics.TrackEventAsync("LostALife", data);
		
	}
	
    //Add lives back into the pot
    public static void AddOneLifeBack()
    {
		// Does not touch the regen clock, so a gifted life does not delay the next timed one.
		AddSingleLife(false);
	}
	
	// Called by FB callback to add a single life.
    public static void FacebookAcceptLife()
    {
		AddSingleLife(false);
	}

    //add single life 
    private static void AddSingleLife(bool bAffectsClock = false)
    {
        AddMultipleLives(1, bAffectsClock);
    }

    //Add multiple lives
    private static void AddMultipleLives(int nLives, bool bAffectsClock = false)
    {   // Assures that lives can't be greater than max lives, min lives works because only adding
        // Capped at max; a negative nLives is not guarded against here.
        SaveGameData.iLives = Mathf.Min(SaveGameData.iLives + nLives, PersistentData.iMaxLives);

        // At max the timestamp is left stale, which is fine because UpdateLives skips full states
        // and LoseALife resets it on the next loss.
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
            // Do nothing
        }
        else if (bAffectsClock)
        {
            // Only timer-driven regeneration passes true, so the next life waits a full interval
            // from now.
            PersistentData.m_LifeTimeStamp = System.DateTime.Now.ToFileTime();  // When a life regenerates, reset the timer so we wait the full 20 mins for the next one
        }

        Debug.Log("LivesController::AddMultipleLives - " + nLives);
        SaveSystem.SaveGame();

    }

    //very simple. Get the time of the timestamp of last regeneration, and then add our regeneration cycle to it. This tells us when the next life is due
    private static long GetTimeOfNextLife()
    {
        // Valid only while below max; at max the stored timestamp may be stale.
        return PersistentData.m_LifeTimeStamp + GetLifeIntervalInSystemTicks();	// Get the time when a life should be regenerated next.
    }

    public static long GetTimeToNextLifeInSeconds()
    {	//used to display the amount of time until the next life back, and also for checking if the update of lives has happened
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
            // Zero means nothing is pending, which callers use for the countdown display.
            return 0;
        }

        long nextTime = GetTimeOfNextLife();
        long curTime = System.DateTime.Now.ToFileTime();
        // Negative when a life is already due but UpdateLives has not yet run; clamped below.
        long timeToNextLife = (nextTime - curTime);

        // Convert system ticks to seconds via millis
        timeToNextLife /= 10000;
        // Ticks / 10000 = ms, / 1000 = s; for example 12,000,000,000 ticks gives 1200 s.
        timeToNextLife /= 1000;

        return System.Math.Max(timeToNextLife, 0);
    }

}
