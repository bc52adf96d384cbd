/*
 * Fetches the current time from public time servers on a background thread and reports it through
 * OnServerTimeRequested as Unix seconds, or -1 on failure. GetNetworkTimeAsync starts a request,
 * GetNetworkUTCTime tries the servers in order on TCP port 13 (the daytime service), and
 * GetUnixTime parses the text reply. The isLock flag is shared by caller and worker, so a call
 * made while a request is running returns without raising the event.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CalviNor;

public class Encryption : SceneInstance<Encryption> {

    /// <summary>
    /// This is the wait per server, so if all five servers time out, a request takes about five
    /// seconds.
    /// </summary>
    private const float timeout = 1; // in seconds
    // The TIME_SERVERS setting (comma separated) replaces the list; unset, the list stays as written.
    private readonly string[] timeServers = Environment.GetEnvironmentVariable("TIME_SERVERS")?.Split(',') ?? new[] {
        "time-c.nist.gov",
        "nist1-macon.macon.ga.us",
        "wolfnisttime.com",
        "time-a.nist.gov",
        "time-b.nist.gov"
    };

    /// <summary>
    /// Raised once per accepted request. It is raised on the worker thread when a lookup runs, or
    /// at once on the calling thread when there is no network, so handlers cannot assume the Unity
    /// main thread.
    /// </summary>
    public event MethodInt OnServerTimeRequested;

    void Awake()
    {
        instance = this;
    }

    private bool isLock;
    public void GetNetworkTimeAsync()
    {
        if (!isLock)
        {
            isLock = true;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Thread myThread = new Thread(GetNetworkUTCTime);
               
                myThread.Start();
            }
            else
            {
                if(OnServerTimeRequested != null)
                {
                    OnServerTimeRequested(-1);
                }
                isLock = false;
            }
        }
    }

    private void GetNetworkUTCTime()
    {
        int time = -1;
        try
        {
            for(int i=0; i<timeServers.Length; i++)
            {
                var client = new TcpClient();
                try
                {
                var result = client.BeginConnect(timeServers[i], 13, null, null);
                // Waits up to timeout seconds for this server. On success the whole reply is read
                // and parsed, and no further servers are tried once it gives a time.
                bool success = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeout)); 
                if (success)
                {
                    string response = new StreamReader(client.GetStream()).ReadToEnd();
                    time = GetUnixTime(response);

                    Debug.Log("Server time in Unix" + time);

                    client.Close();
                    if (time != -1) break; 
                }
                else
                {
                    Debug.Log("Fail to connect time server");
                    client.Close();
                }
                }
                catch
                {
                    Debug.Log("Exception: Fail to connect time server");
                }
                finally
                {
                    client.Close();
                }
            }

        }
        catch
        {
            Debug.Log("Exception: Fail to connect time server");
        }
        finally
        {
            // Raised with -1 unless parsing set a time. The lock is released afterwards so a new
            // request can start.
            if(OnServerTimeRequested != null)
            {
                OnServerTimeRequested(time);
            }
            isLock = false;
        }
    }

    private static int GetUnixTime(string serverResponse)
    {
        // Returns -1 for an empty reply, fewer than six space-separated fields, or a field at
        // index 5 other than "0". Otherwise field 1 is read as YY-MM-DD, with 2000 added to the
        // year, and field 2 as HH:MM:SS, giving seconds since the 1970 epoch. A malformed number
        // throws, and the caller's catch turns that into -1.
        if (!string.IsNullOrEmpty(serverResponse))
        {
            // Store response in array of strings
            var stringData = serverResponse.Split(' ');

            // Check for non-zero servers
            if (stringData.Length >= 6)
            {
                string statusOfLeapIndicator = stringData[5];
                if (statusOfLeapIndicator == "0")
                {
                    // Parse the time
                    string[] dateString = stringData[1].Split('-');
                    string[] timeString = stringData[2].Split(':');
                    DateTime result = new DateTime(Convert.ToInt32(dateString[0]) + 2000,
                        Convert.ToInt32(dateString[1]),
                        Convert.ToInt32(dateString[2]),
                        Convert.ToInt32(timeString[0]),
                        Convert.ToInt32(timeString[1]),
                        Convert.ToInt32(timeString[2]));
                    return (int)(result - new DateTime(1970, 1, 1)).TotalSeconds;
                }
            }
        }
        return -1;
    }
}
