// Analytics stand-in (TalkingDataGA, TDGAAccount): records nothing and never fails.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public static class TalkingDataGA {
	public static void OnStart(string appId, string channelId) {
	}

	public static void OnEnd() {
	}

	public static void OnEvent(string eventId, Dictionary<string, object> eventData) {
	}

	// A stable id for this machine: the same on every call and every run.
	public static string GetDeviceId() {
		using (MD5 md5 = MD5.Create()) {
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes("device:" + Environment.MachineName));
			return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
		}
	}
}

public class TDGAAccount {
	string accountId;

	TDGAAccount(string accountId) {
		this.accountId = accountId;
	}

	public static TDGAAccount SetAccount(string accountId) {
		return new TDGAAccount(accountId);
	}
}
