/*
 * Holds one lazily created user profile: a device-based hash, a birth year and a gender. The
 * private constructor fills in the defaults, and later callers may change only the birth year and
 * gender.
 */
using UnityEngine;
using System;

namespace GaldaLin.Analytics{
	public class AGUser  {
		
		#region Public nested classes
		public enum Gender {Unknown, Male, Female};
		#endregion
		
		#region Private static variables
		private static AGUser _instance;
		#endregion
		#region Private variables
		private AGUser.Gender _gender;
		private int _birthYear;
		private string _userHash;
		#endregion
		#region Construction
		/// <summary>
		/// Prevents a default instance of the AGUser class from being created.
		/// </summary>
		private AGUser()
		{
			// Read once at creation, and userHash has no setter.
			_userHash=SystemInfo.deviceUniqueIdentifier;
			// Holds the current year until a caller sets birthYear.
			_birthYear = DateTime.Now.Year;
			_gender = Gender.Unknown;
		}
		#endregion
		
		#region public functions
		public static AGUser instance	{
			get {
				// Created on first read and reused for as long as the static field holds it.
				if (_instance==null)
					_instance=new AGUser();
				
				return _instance;
			}
		}
		public string userHash {
			get { return _userHash; }
		} 
		public int birthYear {
			get { return _birthYear; }
			set { _birthYear = value; }
		}
		public AGUser.Gender gender {
			get { return _gender; }
			set { _gender = value; }
		}
		#endregion
	}
}
