/*
 * Runs a once-a-day gift on a 24-hour cooldown by comparing the time from EZ_Time with a UTC claim
 * time saved in PlayerPrefs. Update waits once for EZ_Time to be ready, and dayCheck then asks
 * TimerUpdate for the seconds elapsed since the last claim. From that, dayCheck either allows
 * collection or starts a countdown that Update advances each frame and shows as h:m:s. giveGift
 * moves a seven-step day counter kept in PlayerPrefs and grants lives or nuclear items, while
 * thank restarts the full countdown and saves the claim time. GetNetworkTime asks an NTP server
 * over UDP for the current time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Net;
using System.Net.Sockets;
public class DailyReward : MonoBehaviour
{
	private DateTime lastTimeDailyReward ;
	private DateTime currentTime;
	/// <summary>
	/// Set when the countdown runs out or more than a day has passed; giveGift refuses while false,
	/// and only thank clears it.
	/// </summary>
	public bool canGetReward;
	public Text inforTime;
	/// <summary>
	/// Countdown length in seconds, set by dayCheck or to 86400 by thank; Update only counts while
	/// this is above zero.
	/// </summary>
	public float timeToGetReward;
	/// <summary>
	/// Seconds counted so far toward timeToGetReward; thank resets it to 0.
	/// </summary>
	private float timeCount;
	public Sprite life;
	public Sprite bomp;
	public Text numberGetReward;
	public Image item;
	/// <summary>
	/// Position in the seven-step gift cycle (0 to 6), loaded from the PlayerPrefs key "daysPlay".
	/// </summary>
	public int daysPlay;
	public Text starNumber;
	public Text bompNumber;
	public GameObject dailyRewardDialog;
	/// <summary>
	/// Holds seconds elapsed since the saved claim time, not seconds left.
	/// </summary>
	public float timeRemain;
	/// <summary>
	/// Set only in Start when Services reports no connection; giveGift then returns at once.
	/// </summary>
	private bool offline;
	public Animation giftAnim;
	/// <summary>
	/// Makes the time check in Update run only once, on the first frame EZ_Time is ready.
	/// </summary>
	private bool readyGetTime;
	// The time server GetNetworkTime asks; a setting, so a machine without network can name itself.
	public string ntpServer = "pool.ntp.org";
    void Start(){
		if(!Services.instance.isOnline()){
			inforTime.text = "Offline";
			offline = true;
		}
		else
		{
			inforTime.text = "Checking";
		}
	}

    void Update(){
		if(!readyGetTime && EZ_Time.isReady){
			readyGetTime = true;
			// If EZ_Time reports no internet, dayCheck is skipped and no countdown starts.
			if(!EZ_Time.noInternet){
				dayCheck();
			}
			else
			{
				inforTime.text = "Can't Check";	
			}
		}
		if(!canGetReward && timeToGetReward > 0){
			timeCount += Time.deltaTime;
			// Shows the time left while it is positive; once it reaches zero, collection is
			// enabled and the outer check stops the counting.
			if(timeToGetReward - timeCount > 0){
				if(inforTime)
					inforTime.text = timePlaymeasure(timeToGetReward - timeCount);
				if(giftAnim && giftAnim.enabled)
					giftAnim.enabled = false;
			}
			else
			{
				canGetReward = true;
				if(giftAnim && !giftAnim.enabled)
					giftAnim.enabled = true;
			}
		}
	}
	/// <summary>
	/// Splits seconds into hours, minutes and seconds. Rounding, then subtracting 1 when rounding
	/// went up, gives the floor. For example, 3725.4 gives 1 hour, then 125.4/60 gives 2 minutes,
	/// then 5.4 rounds to 5, so the result is "1:2:5", with no zero padding.
	/// </summary>
	private string timePlaymeasure(float timePlay){
		int hourMeasu;
		int minuteMeasu;
		int secondMeasu;
		string result = string.Empty;
		if(Mathf.RoundToInt(timePlay / 3600) > (timePlay / 3600)){
			hourMeasu = Mathf.RoundToInt(timePlay / 3600) - 1;
		}
		else
		{
			hourMeasu = Mathf.RoundToInt(timePlay / 3600);
		}
		if(Mathf.RoundToInt((timePlay - hourMeasu*3600) / 60) > ((timePlay - hourMeasu*3600) / 60)){
			minuteMeasu = Mathf.RoundToInt((timePlay - hourMeasu*3600) / 60) - 1;
		}
		else
		{
			minuteMeasu = Mathf.RoundToInt((timePlay - hourMeasu*3600) / 60);
		}
		secondMeasu = Mathf.RoundToInt(timePlay - (hourMeasu*3600 + minuteMeasu*60));
		result = hourMeasu.ToString() + ":" + minuteMeasu.ToString() + ":" + secondMeasu;
		return result;
	}
	public void dayCheck(){
		timeRemain = TimerUpdate();
		inforTime.text = "Online";
		// More than a full day means the gift can be collected. With no saved time, TimerUpdate
		// returns 86401, so a first run lands here.
		if( timeRemain > (60*60*24)){
			canGetReward = true;
			if(inforTime)
				inforTime.text = "Collect";
			if(giftAnim && !giftAnim.enabled)
				giftAnim.enabled = true;
		}
		else
		{
			// For example, 3600 seconds elapsed leaves a countdown of 82800.
			timeToGetReward = (60*60*24) - timeRemain;
		}
		if(PlayerPrefs.HasKey("daysPlay")){
			daysPlay = PlayerPrefs.GetInt("daysPlay");
		}
	}
    public void giveGift()
    {
        if (!canGetReward || offline == true)
        {
            return;
        }
        // Steps through the cycle 1,2,3,4,5,6,0. A daysPlay of 6 becomes 0, which grants +2 lives.
        int day = (daysPlay + 1) % 7;
        daysPlay = day;
        PlayerPrefs.SetInt("daysPlay", day);
        if (day == 1)
        {
            if (item && life)
            {
                item.sprite = life;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+1";
            }
            GameConstant.setLife(GameConstant.getLife() + 1);
        }
        else if (day == 2)
        {
            if (item && bomp)
            {
                item.sprite = bomp;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+1";
            }
            GameConstant.setNuclear(GameConstant.getNuclear() + 1);
        }
        else if (day == 3)
        {
            if (item && bomp)
            {
                item.sprite = bomp;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+2";
            }
            GameConstant.setNuclear(GameConstant.getNuclear() + 2);
        }
        else if (day == 4)
        {
            if (item && life)
            {
                item.sprite = life;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+1";
            }
            GameConstant.setLife(GameConstant.getLife() + 1);
        }
        else if (day == 5)
        {
            if (item && bomp)
            {
                item.sprite = bomp;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+2";
            }
            GameConstant.setNuclear(GameConstant.getNuclear() + 2);
        }
        else if (day == 6)
        {
            if (item && bomp)
            {
                item.sprite = bomp;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+2";
            }
            GameConstant.setNuclear(GameConstant.getNuclear() + 2);
        }
        else if (day == 0)
        {
            if (item && life)
            {
                item.sprite = life;
            }
            if (numberGetReward)
            {
                numberGetReward.text = "+2";
            }
            GameConstant.setLife(GameConstant.getLife() + 2);
        }
        // Refreshes the shown counters after the grant, whichever day was chosen.
        if (starNumber)
        {
            starNumber.text = "" + GameConstant.getStars();
        }
        if (bompNumber)
        {
            bompNumber.text = "" + GameConstant.getNuclear();
        }
    }
	/// <summary>
	/// Starts a fresh 24-hour countdown and saves the claim time that TimerUpdate reads back.
	/// </summary>
	public void thank(){
        if (AudioManager.instance)
        {
            AudioManager.instance.playClickSound();
        }
        canGetReward = false;
		timeToGetReward = (60*60*24);
		timeCount = 0;
		// Saved as six separate ints, the same keys TimerUpdate requires.
		PlayerPrefs.SetInt("LastOpened_Year", DateTime.UtcNow.Year);
		PlayerPrefs.SetInt("LastOpened_Month",DateTime.UtcNow.Month);
		PlayerPrefs.SetInt("LastOpened_Day", DateTime.UtcNow.Day);
		PlayerPrefs.SetInt("LastOpened_Hours", DateTime.UtcNow.Hour);
		PlayerPrefs.SetInt("LastOpened_Minutes", DateTime.UtcNow.Minute);
		PlayerPrefs.SetInt("LastOpened_Seconds", DateTime.UtcNow.Second);
		// Expects a MainMenuScript to exist in the scene.
		FindObjectOfType<MainMenuScript>().UnShowRewardDialog();
	}
    /// <summary>
    /// Returns seconds since the saved claim, or 86401 (one second over a day) when any of the six
    /// keys is missing.
    /// </summary>
    float TimerUpdate()
    {
		if(PlayerPrefs.HasKey("LastOpened_Year") &&
		   PlayerPrefs.HasKey("LastOpened_Month") &&
		   PlayerPrefs.HasKey("LastOpened_Day") &&
		   PlayerPrefs.HasKey("LastOpened_Hours") &&
		   PlayerPrefs.HasKey("LastOpened_Minutes") &&
		   PlayerPrefs.HasKey("LastOpened_Seconds"))
		{
			DateTime current = EZ_Time.myDateTime;
			DateTime savedtime = new DateTime(PlayerPrefs.GetInt("LastOpened_Year"), PlayerPrefs.GetInt("LastOpened_Month"), PlayerPrefs.GetInt("LastOpened_Day"), PlayerPrefs.GetInt("LastOpened_Hours"), PlayerPrefs.GetInt("LastOpened_Minutes"), PlayerPrefs.GetInt("LastOpened_Seconds"));
			TimeSpan time = current.Subtract(savedtime);
			return  (float)time.TotalSeconds;
		}
		return (60*60*24 +1);
    }
    /// <summary>
    /// Sends a 48-byte client request to port 123 of the first DNS address of ntpServer. It then
    /// reads the reply's transmit timestamp as big-endian seconds and a 32-bit fraction counted
    /// from the NTP epoch.
    /// </summary>
    public DateTime GetNetworkTime()
    {

        // NTP message size
        var ntpData = new byte[48];

        //Setting the Leap Indicator, Version Number and Mode values
        ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

        var addresses = Dns.GetHostEntry(ntpServer).AddressList;

        //The UDP port number assigned to NTP is 123
        var ipEndPoint = new IPEndPoint(addresses[0], 123);
        //NTP uses UDP

        var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        socket.Connect(ipEndPoint);

        if (socket.Connected)
        {
            socket.Send(ntpData);
            // Reads only if reply bytes are already queued right after sending; otherwise it falls
            // through to the local UtcNow.
            if (socket.Available > 0)
            {
                socket.Receive(ntpData);
                socket.Close();
                //Offset to get to the "Transmit Timestamp" field (time at which the reply 
                //departed the server for the client, in 64-bit timestamp format."
                const byte serverReplyTime = 40;

                //Get the seconds part
                ulong intPart = (ulong)ntpData[serverReplyTime] << 24 | (ulong)ntpData[serverReplyTime + 1] << 16 | (ulong)ntpData[serverReplyTime + 2] << 8 | (ulong)ntpData[serverReplyTime + 3];

                //Get the seconds fraction
                ulong fractPart = (ulong)ntpData[serverReplyTime + 4] << 24 | (ulong)ntpData[serverReplyTime + 5] << 16 | (ulong)ntpData[serverReplyTime + 6] << 8 | (ulong)ntpData[serverReplyTime + 7];

                // The fraction is in units of 1/2^32 second, so 0x80000000 adds 500 ms.
                ulong milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

                var networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long)milliseconds);

                return networkDateTime;
            }
        }
        // Fallback when the socket did not connect or no reply was waiting.
        return DateTime.UtcNow;
    }
}
