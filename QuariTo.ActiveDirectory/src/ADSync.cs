/*
 * Watches a set of directory objects from a background thread and raises UpdateObject when an
 * object's modification time differs from the one recorded, when it is deleted, or for every
 * object after UpdateAll. Each pass copies the watch list under a lock, checks each entry, writes
 * back the new time, and removes deleted objects once they have been reported to a handler.
 * ServerStatus reports Running after each object that is checked without error. Certain connection
 * errors also raise ConnectionFailure; any error ends the pass, and it is retried after a delay.
 * Stop only clears a flag that the thread polls.
 */
using System;
using System.DirectoryServices;
using QuariTo.DirectoryServices;
using QuariTo.Common;
using System.Collections.Generic;
using System.Threading;
using QuariTo.ActiveDirectory;

namespace QuariTo.ActiveDirectory
{
    public class ADSync
    {
        /// <summary>
        /// Each pair holds an object and the LastModified value last recorded for it. Every access
        /// locks this list.
        /// </summary>
        private List<KeyValuePair<IADObject, DateTime>> _items;
        private Thread _thread;
        private bool _started;
        /// <summary>
        /// Cleared only after a pass that began with it set, so a call during a pass that began
        /// without it forces a full pass next.
        /// </summary>
        private bool _updateAll;

		public delegate void ADUpdateObjectHandler(object sender, ADUpdateObjectEventArgs e);
		public event ADUpdateObjectHandler UpdateObject;

		public delegate void ADServerStatusHandler(object sender, ADServerStatusEventArgs e);
		public event ADServerStatusHandler ServerStatus;

		public ADSync()
		{
			_items = new List<KeyValuePair<IADObject, DateTime>>();
			_started = false;
            _updateAll = false;
		}

		/// <summary>
		/// Each item's LastModified is read here, one server round trip per object.
		/// </summary>
		public ADSync(IADObjectList items)
            : this()
		{
			foreach (IADObject o in items)
				_items.Add(new KeyValuePair<IADObject,DateTime>(o, o.LastModified));
		}

		public void AddItem(IADObject obj)
		{
			// The time is read before the lock is taken, so the lock isn't held during the round
			// trip.
			var entry = new KeyValuePair<IADObject, DateTime>(obj, obj.LastModified);
			lock (_items)
				_items.Add(entry);
		}

		public void RemoveItem(IADObject obj)
		{
			lock (_items)
			{
				// Matching is by Guid rather than by instance, so another instance of the same
				// directory object also removes its entry. Only the first match is removed.
				for (int i = 0; i < _items.Count; i++)
					if (_items[i].Key.Guid.Equals(obj.Guid))
					{
						_items.RemoveAt(i);
						return;
					}
			}
		}

		public void ClearItems()
		{
			lock (_items)
				_items.Clear();
		}

		public void Start()
		{
			if (_started)
				return;
			_started = true;
			// After Stop and then Start, a new thread replaces _thread, and the old thread leaves
			// its loops because it is no longer _thread.
			_thread = new Thread(SyncThread);
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Stop()
		{
			// The thread notices within about a second while waiting, or at the end of its current
			// pass.
			_started = false;
		}

		public void UpdateAll()
		{
			_updateAll = true;
		}

        private void SyncThread()
        {
            do
            {
                bool updateAll;
                List<IADObject> deleted;
                try
                {
                    updateAll = _updateAll;
                    deleted = new List<IADObject>();
                    List<KeyValuePair<IADObject, DateTime>> items;
                    // The copy lets the checks and handlers run without the lock, while AddItem
                    // and RemoveItem go on meanwhile.
                    lock (_items)
                        items = new List<KeyValuePair<IADObject, DateTime>>(_items);
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        try
                        {
                            // If no UpdateObject handler is attached, a deleted object matches
                            // again on every pass, because only reported deletions are removed.
                            if (updateAll || item.Key.IsDeleted || item.Key.LastModified != item.Value)
                            {
                                if (!item.Key.IsDeleted)
                                {
                                    var updated = new KeyValuePair<IADObject, DateTime>(item.Key, item.Key.LastModified);
                                    lock (_items)
                                    {
                                        // IndexOf compares the object and the recorded time
                                        // together, so the entry is replaced only if it is still
                                        // present and unchanged since the snapshot.
                                        int idx = _items.IndexOf(item);
                                        if (idx >= 0)
                                            _items[idx] = updated;
                                    }
                                    item.Key.LastSynchnorized = System.DateTime.MinValue;
                                }
                                if (UpdateObject != null)
                                {
                                    UpdateObject(this, new ADUpdateObjectEventArgs(item.Key, item.Key.IsDeleted ? ADUpdateObjectReasonEnum.Deleted : ADUpdateObjectReasonEnum.Changed));
                                    if (item.Key.IsDeleted)
                                        deleted.Add(item.Key);
                                }
                            }

                            if (ServerStatus != null)
                                ServerStatus(this, new ADServerStatusEventArgs(item.Key.Server, ADServerStatusEnum.Running));
                        }
                        catch (System.Runtime.InteropServices.COMException c)
                        {
                            switch (c.ErrorCode)
                            {
                                // Only these two codes raise ConnectionFailure. Every COMException
                                // is still rethrown.
                                case unchecked((int)0x8007203A):
                                case unchecked((int)0x8007200F):
                                    if (ServerStatus != null)
                                        ServerStatus(this, new ADServerStatusEventArgs(item.Key.Server, ADServerStatusEnum.ConnectionFailure));
                                    break;
                            }
                            // Rethrowing ends the pass and leaves the remaining items unchecked.
                            // _updateAll stays set, so the retried pass is full again.
                            throw c;
                        }
                        catch (Novell.Directory.Ldap.LdapException l)
                        {
                            // Mono's DirectoryEntry reports through Novell LDAP instead.
                            if (ServerStatus != null && LdapObject.IsServerDown(l))
                                ServerStatus(this, new ADServerStatusEventArgs(item.Key.Server, ADServerStatusEnum.ConnectionFailure));
                            throw l;
                        }
                    }
                    if (updateAll)
                        _updateAll = false;

                    foreach (var d in deleted)
                        this.RemoveItem(d);

                    // The wait ends early on UpdateAll or Stop, or when a newer thread replaces
                    // this one.
                    System.DateTime next = System.DateTime.Now.Add(Properties.Settings.Default.ADSYNC_ThreadSleep);
                    while (!_updateAll && _started && _thread == Thread.CurrentThread && DateTime.Now < next)
                        Thread.Sleep(1000);
                }
                catch
                {
                    // Unlike the normal wait, this one doesn't end early on UpdateAll.
                    System.DateTime retry = System.DateTime.Now.Add(Properties.Settings.Default.ADSYNC_RetrySleep);
                    while (_started && _thread == Thread.CurrentThread && DateTime.Now < retry)
                        Thread.Sleep(1000);
                }

            } while (_started && _thread == Thread.CurrentThread);
        }
    }
}
