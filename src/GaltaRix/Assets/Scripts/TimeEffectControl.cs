/*
 * Reads the device's local clock once at Start and shows the matching background material and
 * particle set. GetTimeState checks the current hour and minute against four boundaries written as
 * hours, with the minutes in the decimal part (6.30 means 6:30). It returns 1 for day, 2 for dawn
 * or twilight, and 3 for night. ChangeGraphicsToState applies that state's material and leaves
 * only that state's particles active.
 */
using UnityEngine;

[System.Serializable]
public class TimeEffectControl : MonoBehaviour
{
	public GameObject BackgroundImage;

	public Material DayMaterial;
	public GameObject DayParticles;
	public Material DawnTwilightMaterial;
	public GameObject DawnTwilightParticles;
	public Material NightMaterial;
	public GameObject NightParticles;

	public float DawnStartsAt;
	public float DayStartsAt;
	public float TwilightStartsAt;
	public float NightStartsAt;

	private int _timeState;


	public virtual int GetTimeState()
	{
		int hours = System.DateTime.Now.Hour;
		int minutes = System.DateTime.Now.Minute;

		int returnState = 0;

		if( CheckIfWithinTime(DawnStartsAt, DayStartsAt, hours, minutes) ) returnState = 2;
		else if( CheckIfWithinTime(DayStartsAt, TwilightStartsAt, hours, minutes) ) returnState = 1;
		else if( CheckIfWithinTime(TwilightStartsAt, NightStartsAt, hours, minutes) ) returnState = 2;
		else returnState = 3;

		return returnState;
	}

	public virtual bool CheckIfWithinTime(float startTime, float endTime, int theHours, int theMinutes)
	{
		bool returnBool = false;
		
		// Handles ranges that cross midnight. With a start of 22.00 and an end of 5.30, the end
		// becomes 29.30, and hour 3 becomes 27, which lies inside the range.
		if( endTime < startTime )
		{
			if( theHours <= endTime ) theHours += 24;
			
			endTime += 24;
		}

		int startHour = (int)startTime;
		// Reads the decimal part as minutes: 6.30 gives 630 - 600 = 30.
		int startMinute = (int)((startTime*100) - (startHour*100));
		int endHour = (int)endTime;
		int endMinute = (int)((endTime*100) - (endHour*100));
		
		// Both boundary minutes count as inside, so a time exactly on a boundary matches the range
		// that GetTimeState checks first.
		if( theHours >= startHour && theHours <= endHour )
		{
			if( startHour == endHour )
			{
				if( theMinutes >= startMinute && theMinutes <= endMinute ) returnBool = true;
			}
			else
			{
				if( theHours == startHour )
				{
					if( theMinutes >= startMinute ) returnBool = true;
				}
				else if( theHours == endHour )
				{
					if( theMinutes <= endMinute ) returnBool = true;
				}
				else returnBool = true;
			}
		}
		
		return returnBool;
	}

	public virtual void ChangeGraphicsToState( int theState )
	{
		// A state other than 1, 2 or 3 changes nothing.
		if( theState == 1 )
		{
			BackgroundImage.renderer.material = DayMaterial;
			if( !DayParticles.activeInHierarchy ) DayParticles.SetActive(true);
			if( DawnTwilightParticles.activeInHierarchy ) DawnTwilightParticles.SetActive(false);
			if( NightParticles.activeInHierarchy ) NightParticles.SetActive(false);
		}
		else if( theState == 2 )
		{
			BackgroundImage.renderer.material = DawnTwilightMaterial;
			if( DayParticles.activeInHierarchy ) DayParticles.SetActive(false);
			if( !DawnTwilightParticles.activeInHierarchy ) DawnTwilightParticles.SetActive(true);
			if( NightParticles.activeInHierarchy ) NightParticles.SetActive(false);
		}
		else if( theState == 3 )
		{
			BackgroundImage.renderer.material = NightMaterial;
			if( DayParticles.activeInHierarchy ) DayParticles.SetActive(false);
			if( DawnTwilightParticles.activeInHierarchy ) DawnTwilightParticles.SetActive(false);
			if( !NightParticles.activeInHierarchy ) NightParticles.SetActive(true);
		}
	}

	void Start()
	{
		_timeState = GetTimeState();

		ChangeGraphicsToState(_timeState);
	}
}
