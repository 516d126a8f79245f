/*
 * Talks to the herd cloud's JSON API for one animal collection: it signs in, registers, reads the
 * user's account state and pushes animals and groups. Calls go through TryGet or TryPost, which
 * build the URL from ApiRoot, send it on one shared HttpClient and return status and body in a
 * result object instead of throwing. TryAuthenticate has to succeed first, because it stores the
 * bearer token that GetHttpClient attaches to later requests. Settings come from the backup
 * package when the collection is one, and from the settings file otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TELLETIA.Micro.PremiumServices.Cloud;
using TELLETIA.Micro.Data;
using System.Net;

namespace TELLETIA.Micro.PremiumServices
{
	public class TELLETIACloudDataService
	{
		public TELLETIACloudDataServiceSettings Settings { get; set; }

		// internals
		private string apiBearerToken = null;
		/// <summary>
		/// Read only in the constructor, to pick where the settings come from.
		/// </summary>
		private AnimalCollection animals;

		private const string productionApiRoot = "https://data.herdcloud.example/api/v2/app";
		private const string testApiRoot = "https://test.herdcloud.example/api/v2/app";

		/// <summary>
		/// Evaluated on each access, so when TryUpdateUserInfo changes IsProductionUser, its retry
		/// goes to the other root.
		/// </summary>
		private string ApiRoot => Settings.ServerAddress(Settings.IsProductionUser ? productionApiRoot : testApiRoot);

		/// <summary>
		/// Static, so it is created by the first instance and shared by all later ones.
		/// </summary>
		private static CancellationTokenSource backgroundDelayTokenSource;

		// http client data members
		private HttpClient internalHttpClient = null;

		// instance constructor

		public TELLETIACloudDataService( AnimalCollection a)
		{
			animals = a;
			if ( animals.IsBackupPackage)
				Settings = TELLETIACloudDataServiceSettings.FromBackupPackage(animals.FilePath);
			else
				Settings = TELLETIACloudDataServiceSettings.FromFile();

			if ( backgroundDelayTokenSource == null)
				backgroundDelayTokenSource = new CancellationTokenSource();
		}

		// cloud methods


		private async Task<HttpClient> GetHttpClient()
		{
			// The client is created lazily and reused. The header is set only once a token exists,
			// so requests sent before TryAuthenticate go out without authorization.
			if ( internalHttpClient == null)
				internalHttpClient = new HttpClient();

			if ( apiBearerToken != null)
				internalHttpClient.DefaultRequestHeaders.Authorization =
					new AuthenticationHeaderValue( "Bearer", apiBearerToken);

			return internalHttpClient;
		}

		/// <summary>
		/// A non-success HTTP status does not throw: it returns Result false with the body and
		/// status. Cancellation gives "Task Cancelled", and an exception gives its text, with
		/// StatusCode left at its default in both cases.
		/// </summary>
		async private Task<TELLETIACloudDataServiceResult> TryPost(string method, string payload, CancellationToken ct)
		{
			try {
				var uri = ApiRoot + "/" + method;
				var content = new StringContent( payload, Encoding.UTF8, "application/json");
				using (var response = await( await GetHttpClient()).PostAsync(uri, content, ct)) {

					if ( !ct.IsCancellationRequested)
					{
						using (var responseContent = response.Content) {
							return new TELLETIACloudDataServiceResult { Responce = await responseContent.ReadAsStringAsync(), Result = response.IsSuccessStatusCode , StatusCode = response.StatusCode };
						}
					}

				}
				return new TELLETIACloudDataServiceResult() { Responce = "Task Cancelled", Result = false };
			} catch (Exception ex) {
				return new TELLETIACloudDataServiceResult() { Responce = ex.ToString(), Result = false };
			}
		}

		/// <summary>
		/// The token source is never cancelled, so the request ends only on a reply, an error or
		/// the client's timeout.
		/// </summary>
		async private Task<TELLETIACloudDataServiceResult> TryPost(string method, string payload)
		{
			var tokenSource = new CancellationTokenSource();

			return await TryPost(method, payload, tokenSource.Token);
		}

		/// <summary>
		/// Same result rules as TryPost, for GET requests.
		/// </summary>
		async private Task<TELLETIACloudDataServiceResult> TryGet(string method, CancellationToken ct)
		{
			try {
				var uri = ApiRoot + "/" + method;

				using (var response = await (await GetHttpClient()).GetAsync(uri, ct)) {

					if (!ct.IsCancellationRequested)
					{
						using (var responseContent = response.Content) {
							return new TELLETIACloudDataServiceResult { Responce = await responseContent.ReadAsStringAsync(), Result = response.IsSuccessStatusCode, StatusCode = response.StatusCode };
						}
					}

				}
				return new TELLETIACloudDataServiceResult() { Responce = "Task Cancelled", Result = false };
			} catch (Exception ex) {
				return new TELLETIACloudDataServiceResult() { Responce = ex.ToString(), Result = false };
			}
		}

		async private Task<TELLETIACloudDataServiceResult> TryGet(string method)
		{
			var tokenSource = new CancellationTokenSource();

			return await TryGet(method, tokenSource.Token);
		}

		/// <summary>
		/// Each byte becomes two lowercase hex digits (10 becomes "0a"), so the result is always 64
		/// characters.
		/// </summary>
		private string SHA256Hash(string value)
		{
			StringBuilder Sb = new StringBuilder();

			using (SHA256 hash = SHA256.Create())
			{
				Byte[] result = hash.ComputeHash(Encoding.UTF8.GetBytes(value));

				foreach (Byte b in result)
					Sb.Append(b.ToString("x2"));
			}

			return Sb.ToString();
		}

		/// <summary>
		/// Returns the raw result so that the caller can inspect its status code. AccountState is
		/// updated in memory but not saved.
		/// </summary>
		public async Task<TELLETIACloudDataServiceResult> TryInternalUpdateUserInfo()
		{
			try {
				var result = await TryGet("user");

				if ( result.Result){
					TELLETIAUser Item = JsonConvert.DeserializeObject<TELLETIAUser>( result.Responce);
					Settings.AccountState = Item.State;
				}

				return result;
			} catch ( Exception ex) {
				return new TELLETIACloudDataServiceResult { Result = false, Responce = ex.ToString() };
			}
		}

		public async Task<TELLETIACloudDataServiceResult> TryUpdateUserInfo()
		{
			try {
				var result = await TryInternalUpdateUserInfo();

				if ( result.Result)
					return result;
				else {
					// A 403 body names the environment that owns the account. The flag is switched
					// and saved, then the call is retried once against the other root. For
					// example, a test setting that gets "ErrorProductionAccount" becomes
					// production.
					if ( result.StatusCode == HttpStatusCode.Forbidden)
					{
						// A 403 body that is not JSON throws here and ends in the catch as a
						// failure.
						TELLETIACloudDataRequestResponce R = JsonConvert.DeserializeObject<TELLETIACloudDataRequestResponce>(result.Responce);
						if ( R.Result == "ErrorProductionAccount" || R.Result == "ErrorTestAccount")
						{
							Settings.IsProductionUser = ( R.Result=="ErrorProductionAccount");
							Settings.Save();
							return await TryInternalUpdateUserInfo();
						}
					}
				}
				return result;
			} catch ( Exception ex) {
				return new TELLETIACloudDataServiceResult { Result = false, Responce = ex.ToString() };
			}
		}

		public async Task<TELLETIACloudDataServiceResult> TryAuthenticate(string user, string password)
		{
			try {
				// Only the SHA-256 hex of the password is sent.
				var item = new TELLETIAAuthentication { Name = user, Password =SHA256Hash( password) };
				string payload = JsonConvert.SerializeObject(item);

				var result = await TryPost("auth", payload);
				if ( result.Result) {
					// the reply is the bearer token that the later calls send
					apiBearerToken = result.Responce;
					return await TryUpdateUserInfo();
				}

				return result;
			} catch ( Exception ex) {
				return new TELLETIACloudDataServiceResult { Result = false, Responce = ex.ToString() };
			}
		}

		/// <summary>
		/// Settings is replaced before the request and is not saved. Only the application-settings
		/// dictionary carries over, and IsProductionUser falls back to its default of true.
		/// </summary>
		public async Task<TELLETIACloudDataRequestResponce> TryRegister(string name, string email, string password, string serial)
		{
			Settings = new TELLETIACloudDataServiceSettings { Name = name, Email = email, Password = password, Enabled = true, Settings = Settings.Settings };
			try {
				var item = new TELLETIAUserRegistrationInfo { Name = name, Email = email, Secret = SHA256Hash(password), MicroSerial=serial };
				string payload = JsonConvert.SerializeObject(item);

				var result = await TryPost("register", payload);
				// On a non-success status the body is dropped and a generic "Unknown error" is
				// returned.
				if ( result.Result)
					return JsonConvert.DeserializeObject<TELLETIACloudDataRequestResponce>(result.Responce);


				return new TELLETIACloudDataRequestResponce { Result = "Error", Message = "Unknown error" };
			} catch ( Exception ex) {
				return new TELLETIACloudDataRequestResponce { Result = "Error", Message = ex.ToString() };
			}
		}

		/// <summary>
		/// The animal is addressed by ShortUniqueID and BrandNumber in the path. An exception
		/// thrown while building or serializing the CloudAnimal is not caught here.
		/// </summary>
		public async Task<TELLETIACloudDataServiceResult> TryUpdateAnimal( Animal animal)
		{
			var a = new CloudAnimal(animal);
			string payload = JsonConvert.SerializeObject(a);

			return await TryPost($"animal/{animal.ShortUniqueID}/{animal.BrandNumber}", payload);
		}

		public async Task<TELLETIACloudDataServiceResult> TryUpdateGroup(Group group)
		{
			// Only number, name and milkings per day are sent.
			var g = new CloudAnimalGroup {Number= group.Number, Name=group.Name, MilkingsPerDay=group.MilkingsPerDay };
			string payload = JsonConvert.SerializeObject(g);

			return await TryPost( $"group/{group.Number}", payload);
		}

		public async Task<TELLETIACloudDataServiceResult<CloudAnimal>> TryGetAnimal(string uniqueID)
		{
			try {
				// The reply is copied into the typed result; its body is parsed only when Value is
				// read.
				return new TELLETIACloudDataServiceResult<CloudAnimal>( await TryGet($"animal/{uniqueID}"));
			} catch ( Exception ex ) {
				return new TELLETIACloudDataServiceResult<CloudAnimal> {
					Result = false,
					Responce = ex.ToString()
				};
			}
		}

	}
}
