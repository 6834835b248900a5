// Stand-in for the ad, sign-in, leaderboard, notification, rating and feedback plug-in: no service
// is reached; each call is printed with its arguments, and reported scores are kept for the run.
using System;
using System.Collections.Generic;

/// <summary>
/// Prints each call; HienLeaderBoar prints the scores reported so far.
/// </summary>
public static class MyAdvertisement
{
    private static readonly List<int> scores = new List<int>();

    public static void DoSign()
    {
        Console.WriteLine("MyAdvertisement.DoSign()");
    }

    public static void Notification(string message, int hour, int minute, int id)
    {
        Console.WriteLine("MyAdvertisement.Notification(" + message + ", " + hour + ", " + minute + ", " + id + ")");
    }

    public static void RateGoogle()
    {
        Console.WriteLine("MyAdvertisement.RateGoogle()");
    }

    public static void ReportLeaderBoard(int score)
    {
        scores.Add(score);
        Console.WriteLine("MyAdvertisement.ReportLeaderBoard(" + score + ")");
    }

    public static void HienLeaderBoar()
    {
        Console.WriteLine("MyAdvertisement.HienLeaderBoar(): scores " + string.Join(", ", scores));
    }

    public static void PathExternalStore(string path)
    {
        Console.WriteLine("MyAdvertisement.PathExternalStore(" + path + ")");
    }

    public static void ShowFullNormal()
    {
        Console.WriteLine("MyAdvertisement.ShowFullNormal()");
    }

    public static void FeedBack()
    {
        Console.WriteLine("MyAdvertisement.FeedBack()");
    }
}
