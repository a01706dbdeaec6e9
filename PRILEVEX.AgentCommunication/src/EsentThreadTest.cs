/*
 * Times parallel writes of large FileContent records. It fills one patterned buffer and wraps it
 * in five records, then empties the FileContent table. It then inserts each record five times, on
 * up to ten threads with a session per record, and prints the elapsed seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.Schema;

namespace PRILEVEX.AgentCommunication {
	public class EsentThreadTest {
		public static void Test(IDataSessionManager dataSessionManager) {
			var largeBuffer = new byte[5368709];
			// Each byte is its index modulo 256, so index 300 holds 44.
			for(var i = 0; i < largeBuffer.Length; i++) {
				largeBuffer[i] = (byte)(i%256);
			}

			var fileAttachments = new List<FileContent>();
			for(var i = 0; i < 5; i++) {
				fileAttachments.Add(new FileContent(largeBuffer, (i*1000).ToString(), dataSessionManager.GetSession()));
			}

			var counter = 0;
			FileContent.DeleteAll(dataSessionManager.GetSession());
			// Timing starts after the table is cleared but before the session loop, so the printed
			// duration includes opening those sessions.
			var start = DateTime.Now;

			var sessions = new List<IDataSession>();
			for(var i = 0; i < 60000; i++) {
				sessions.Add(dataSessionManager.GetSession());
			}

			var options = new ParallelOptions {MaxDegreeOfParallelism = 10};
			Parallel.ForEach(fileAttachments, options, f => {
				var dataSession = dataSessionManager.GetSession();
				f.DataSession = dataSession;
				for(var j = 0; j < 5; j++) {
					f.Guid = (int.Parse(f.Guid) + 1).ToString();
					Console.WriteLine(f.Guid + " " + counter++ + " thread: " + Thread.CurrentThread.ManagedThreadId);
					f.Insert();
				}
			});
			Console.WriteLine("duration (seconds): " + DateTime.Now.Subtract(start).TotalSeconds);
		}
	}
}
