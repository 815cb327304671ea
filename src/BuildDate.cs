/*
 * Shows the build time, derived from the assembly version, in a UI Text using the inspector's
 * format string; OnShow fills the text and NotShow clears it.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class BuildDate : MonoBehaviour
{
	public static BuildDate instance { get; private set; }

	private void Awake()
	{
		BuildDate.instance = this;
	}

	public void OnShow()
	{
		base.GetComponent<Text>().text = BuildDate.ToString(this.format);
	}

	public void NotShow()
	{
		base.GetComponent<Text>().text = string.Empty;
	}

	public static Version Version()
	{
		return Assembly.GetExecutingAssembly().GetName().Version;
	}

	public static DateTime Date()
	{
		// Counts Build as days and Revision as two-second steps from the base date. For example,
		// Build 7000 with Revision 21600 gives the base plus 7000 days and 43200 seconds, which is
		// noon on that day.
		Version version = BuildDate.Version();
		DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0);
		TimeSpan value = new TimeSpan(version.Build, 0, 0, version.Revision * 2);
		return dateTime.Add(value);
	}

	public static string ToString(string format = null)
	{
		return BuildDate.Date().ToString(format);
	}

	[Tooltip("Date/time format.")]
	public string format = "g";
}
