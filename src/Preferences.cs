/*
 * Holds state for the preferences window in static members, so every Preferences instance and any
 * other code share the same objects. The static initializers create one Friends window and one
 * MultiPlayerSessionIDSave window, and both exist before any of these fields is first read.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace TeamTelemetry_F1_2021
{
	/// <summary>
	/// Interaction logic for Preferences.xaml
	/// </summary>
	public partial class Preferences : Window
    {
        //
        // Das Fenster mit Namen, Key und Discord-ID
        //
        public static Friends windowFriends = new Friends();
        /// <summary>
        /// Being static, this single window instance is what every reader of the field receives.
        /// </summary>
        public static MultiPlayerSessionIDSave windowMultiPlayerSessionIDSave = new MultiPlayerSessionIDSave();

        //
        // Versionsnummern von TT
        //
        public static List<Uri> listTtVersions = new List<Uri>();
        /// <summary>
        /// Kept alongside listTtVersions as plain text, and both lists start empty.
        /// </summary>
        public static List<string> listTtVersionsString = new List<string>();

        /// <summary>
        /// Fixed at 300 ints that all start at zero. Valid indexes are 0 to 299, and any other
        /// index throws IndexOutOfRangeException.
        /// </summary>
        public static int[] m_Platz_ID_Rename = new int[300];
    }
}
