/*
 * Keeps one app-wide user id, loaded from PlayerPrefs or, if none is stored, generated after an
 * asynchronous Parse query. Until that query returns, Id is an empty string. The query's
 * continuation writes the new id under idLock and marks it unsaved. SaveIdIfNeeded then persists
 * it whenever a caller invokes it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

namespace AlleTro
{
	public class User
	{
		private static User currentUser = null;
		
		private string id;
		private bool idSaved;
		// The query's answer comes back on a pool thread while the main thread reads the id.
		private readonly object idLock = new object();
        private Action<Task<IEnumerable<ParseObject>>> versionsInDevelopmentReceivedEventHandler;

        #region Facilities

        private User(string id) {
			this.id = id;
			// Marked saved up front, so an id loaded from PlayerPrefs is not written back; only a
			// generated id clears the flag.
			idSaved = true;
			fetchUserId();
        }

        /// <summary>
        /// Lazily creates the single User; later calls return the same object, whose id may still
        /// be empty while generation is pending.
        /// </summary>
        public static User Generate() {
            if (currentUser == null) {
				currentUser = new User(string.Empty);
			}
			return currentUser;
        }

		#endregion
		
		#region Getters

		public string Id {
			get { lock (idLock) { return id; } }
		}

		#endregion
		
		#region Save user logic

		public void SaveIdIfNeeded()
		{
			lock (idLock)
			{
				if (!idSaved)
				{
					PlayerPrefs.SetString("UserId", id);
					PlayerPrefs.Save();
				}
			}
		}

		private void fetchUserId() 
		{
			string tempUserId = PlayerPrefs.GetString("UserId", string.Empty);
			
			if (string.IsNullOrEmpty(tempUserId)) 
			{
				generateUserId();
			}
			else 
			{
				id = tempUserId;
			}
		}
		
		private void generateUserId() {
            string android_version_key = "androidversion";

            versionsInDevelopmentReceivedEventHandler += onVersionsInDevelopmentReceived;

            // Looks for DevelopmentVersion rows whose androidversion and bundleid match this
            // build.
            ParseQuery<ParseObject> versionsInDevelopmentQuery = ParseObject.GetQuery("DevelopmentVersion")
                .WhereEqualTo(android_version_key, Application.version)
                .WhereEqualTo("bundleid", Application.identifier);
            
            versionsInDevelopmentQuery.FindAsync().ContinueWith(versionsInDevelopmentReceivedEventHandler);
        }

        private void onVersionsInDevelopmentReceived (Task<IEnumerable<ParseObject>> completedQuery) {
            IEnumerable<ParseObject> versionsInDevelopment = null;
            try {
                versionsInDevelopment = completedQuery.Result;
            }
            catch (Exception) {
                versionsInDevelopment = null;
            }

            // Example: one or more matching rows give "Test_" plus a new GUID; no rows or a failed
            // query give a bare GUID.
            string newId = versionsInDevelopment != null && currentVersionIsOnDevelopment(versionsInDevelopment) ? "Test_" + Guid.NewGuid().ToString() : Guid.NewGuid().ToString();
            lock (idLock) {
                id = newId;
                idSaved = false;
            }
        }

        private bool currentVersionIsOnDevelopment(IEnumerable<ParseObject> versionsInDevelopment) {
            // Returns true as soon as the sequence yields any element; an empty result gives
            // false.
            foreach (var x in versionsInDevelopment) {
                return true;
            }

            return false;
        }

		#endregion
    }
}
