// Stand-in for the App42 cloud SDK, whose server can't be had here: a small working replacement that
// keeps documents, users and scores in one JSON file, app42.json in the folder named by APP42_DATA_PATH
// (else data/ under the current folder), and answers each call at once through its callback.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public class App42Exception : Exception
	{
		int appErrorCode;

		public App42Exception(string message, int appErrorCode) : base(message)
		{
			this.appErrorCode = appErrorCode;
		}

		public int GetAppErrorCode() { return appErrorCode; }
	}

	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey) { }

		public storage.StorageService BuildStorageService() { return new storage.StorageService(); }
		public user.UserService BuildUserService() { return new user.UserService(); }
		public game.ScoreBoardService BuildScoreBoardService() { return new game.ScoreBoardService(); }
	}

	static class Store
	{
		static string FilePath { get { return Path.Combine(Environment.GetEnvironmentVariable("APP42_DATA_PATH") ?? "data", "app42.json"); } }

		// Runs a call on the stored data, saves what it changed and answers through the callback.
		internal static void Run(App42CallBack callBack, bool write, Func<JsonObject, object> call)
		{
			JsonObject data = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
			object result;
			try
			{
				result = call(data);
			}
			catch (App42Exception e)
			{
				callBack.OnException(e);
				return;
			}
			if (write)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
				File.WriteAllText(FilePath, data.ToJsonString());
			}
			callBack.OnSuccess(result);
		}

		internal static JsonObject Part(JsonObject data, string name)
		{
			if (data[name] == null)
				data[name] = new JsonObject();
			return data[name].AsObject();
		}

		internal static App42Exception NotFound(string what) { return new App42Exception(what + " not found", 1404); }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class StorageService
	{
		static JsonArray Collection(JsonObject data, string dbName, string collectionName)
		{
			JsonObject db = Store.Part(Store.Part(data, "storage"), dbName);
			if (db[collectionName] == null)
				db[collectionName] = new JsonArray();
			return db[collectionName].AsArray();
		}

		// The documents whose key field equals value; none found is an exception.
		static int[] Find(JsonArray docs, string key, string value)
		{
			int[] found = Enumerable.Range(0, docs.Count).Where(i => docs[i][key] != null && docs[i][key].ToString() == value).ToArray();
			if (found.Length == 0)
				throw Store.NotFound("Document with " + key + " " + value);
			return found;
		}

		public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
		{
			Store.Run(callBack, true, data =>
			{
				Collection(data, dbName, collectionName).Add(JsonNode.Parse(json));
				return json;
			});
		}

		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
		{
			Store.Run(callBack, false, data =>
			{
				JsonArray docs = Collection(data, dbName, collectionName);
				return new JsonArray(Find(docs, key, value).Select(i => docs[i].DeepClone()).ToArray()).ToJsonString();
			});
		}

		public void UpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
		{
			Store.Run(callBack, true, data =>
			{
				JsonArray docs = Collection(data, dbName, collectionName);
				foreach (int i in Find(docs, key, value))
					docs[i] = JsonNode.Parse(json);
				return json;
			});
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class UserService
	{
		// A name taken is an exception.
		public void CreateUser(string userName, string password, string emailId, App42CallBack callBack)
		{
			Store.Run(callBack, true, data =>
			{
				JsonObject users = Store.Part(data, "users");
				if (users[userName] != null)
					throw new App42Exception("User " + userName + " already exists", 1409);
				users[userName] = new JsonObject { ["password"] = password, ["email"] = emailId };
				return userName;
			});
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class ScoreBoardService
	{
		// The user's rank among the scores the store holds for the game: 1 + those scoring higher.
		public void GetUserRanking(string gameName, string userName, App42CallBack callBack)
		{
			Store.Run(callBack, false, data =>
			{
				JsonObject scores = Store.Part(Store.Part(data, "scores"), gameName);
				if (scores[userName] == null)
					throw Store.NotFound("Score of " + userName + " in " + gameName);
				double score = (double)scores[userName];
				return 1 + scores.Count(s => (double)s.Value > score);
			});
		}
	}
}

// The SDK's other namespaces, which the menu names with using: nothing in them is used, but a namespace
// reaches another assembly only through a type in it.
namespace com.shephertz.app42.paas.sdk.csharp.email { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.session { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.upload { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.pushNotification { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.social { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.profile { class Declared { } }
namespace com.shephertz.app42.paas.sdk.csharp.photo { class Declared { } }
