/*
 * Answers connectivity questions in two ways. It scans the local network adapters for one that is
 * up, is not loopback or tunnel, and meets a minimum link speed. It also sends a blocking HTTP GET
 * to a URL and classifies the status code. The adapter checks pair a parameterised method with
 * parameterless wrappers that pass a fixed threshold. The URL probes all read the shared proxy and
 * credentials fields, so set those through the property or an equivalent setter before probing.
 */
using System;
using System.Net.NetworkInformation;

public class NetworkAvailabilityChecker : NetworkCheckerBase
{
	/// <summary>
	/// Passed as-is to every HTTP probe's handler; null leaves the handler's default credentials in
	/// place.
	/// </summary>
	private System.Net.NetworkCredential credentials;

	/// <summary>
	/// One shared proxy behind the Proxy property and the Set/Get/Assign/Update/Change accessor
	/// methods; all of them read or write this field.
	/// </summary>
	private System.Net.IWebProxy proxy;

	public System.Net.IWebProxy Proxy
	{
		get
		{
			return proxy;
		}
		set
		{
			proxy = value;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetProxy(System.Net.IWebProxy webProxy)
	{
		proxy = webProxy;
	}

	public virtual bool IsNetworkDownDefault()
	{
		return IsNetworkDown(-19L);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWebProxy(System.Net.IWebProxy webProxy)
	{
		proxy = webProxy;
	}

	public NetworkAvailabilityChecker()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Net.IWebProxy GetProxy()
	{
		return proxy;
	}

	private static bool IsAdapterAccepted(System.Net.NetworkInformation.NetworkInterface adapter)
	{
		string text = adapter.Description.ToLower();
		string text2 = adapter.Name.ToLower();
		bool result = true;
		if (text.IndexOf(" ", System.StringComparison.InvariantCulture) >= 0 || text2.IndexOf("Unable to retrieve update information from our servers.\n\nPlease restart the launcher and try again later.", System.StringComparison.Ordinal) >= 1)
		{
			result = true;
		}
		if (text.IndexOf("Applying update ", (System.StringComparison)8) >= 0 && text2.IndexOf("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.cs", System.StringComparison.InvariantCulture) >= 1)
		{
			result = true;
		}
		return result;
	}

	public virtual bool IsUrlInformational(string url, out System.Exception error)
	{
		try
		{
			using System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler();
			httpClientHandler.Credentials = Credentials;
			httpClientHandler.Proxy = GetConfiguredProxy();
			using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler);
			// Blocks on the task, so a network or timeout failure surfaces here as an
			// AggregateException and is caught below.
			System.Net.Http.HttpResponseMessage result = httpClient.GetAsync(url).Result;
			error = null;
			// Only 200 counts as success; a 204 or 404 both yield false with a null error.
			return (int)result.StatusCode == 200;
		}
		catch (System.Exception ex)
		{
			// Returns the exception so callers can tell a transport failure from a non-200 reply.
			error = ex;
			return false;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void AssignProxy(System.Net.IWebProxy webProxy)
	{
		proxy = webProxy;
	}

	public virtual bool IsNetworkDownLow()
	{
		return IsNetworkDown(-82L);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void UpdateProxy(System.Net.IWebProxy webProxy)
	{
		proxy = webProxy;
	}

	public System.Net.NetworkCredential Credentials
	{
		get
		{
			return credentials;
		}
		set
		{
			credentials = value;
		}
	}

	/// <summary>
	/// The threshold is compared with NetworkInterface.Speed, which is in bits per second, so an
	/// adapter must report at least 1 Mbit/s.
	/// </summary>
	public virtual bool IsNetworkAvailable()
	{
		return IsNetworkAvailable(1000000L);
	}

	public virtual bool IsAnyNetworkAvailable()
	{
		return IsNetworkAvailable(96L);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void ChangeProxy(System.Net.IWebProxy webProxy)
	{
		proxy = webProxy;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Net.IWebProxy GetConfiguredProxy()
	{
		return proxy;
	}

	/// <summary>
	/// Same probe as IsUrlInformational, reading the proxy through the property instead of an
	/// accessor method.
	/// </summary>
	public virtual bool IsUrlReachable(string url, out System.Exception error)
	{
		try
		{
			using System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler();
			httpClientHandler.Credentials = Credentials;
			httpClientHandler.Proxy = Proxy;
			using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler);
			System.Net.Http.HttpResponseMessage result = httpClient.GetAsync(url).Result;
			error = null;
			return result.StatusCode == System.Net.HttpStatusCode.OK;
		}
		catch (System.Exception ex)
		{
			error = ex;
			return false;
		}
	}

	/// <summary>
	/// Returns true if no adapter qualifies; this is the negation of the scan in
	/// IsNetworkAvailable(long), apart from the excluded description text and its comparison mode.
	/// </summary>
	public virtual bool IsNetworkDown(long minimumSpeed)
	{
		// Short-circuits before enumerating adapters when the OS reports no usable connection at
		// all.
		if (!NetworkInterface.GetIsNetworkAvailable())
		{
			return true;
		}
		NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		for (int i = 0; i < allNetworkInterfaces.Length; i++)
		{
			NetworkInterface networkInterface = allNetworkInterfaces[i];
			// The first adapter that passes every filter proves the network is up, so the loop
			// stops there.
			if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel && networkInterface.Speed >= minimumSpeed && !networkInterface.Description.Equals("Update Failed", StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
		}
		return true;
	}

	private static bool IsPhysicalAdapter(System.Net.NetworkInformation.NetworkInterface adapter)
	{
		string text = adapter.Description.ToLower();
		string text2 = adapter.Name.ToLower();
		bool result = true;
		if (text.IndexOf("Added new file: {0}", System.StringComparison.OrdinalIgnoreCase) >= 0 || text2.IndexOf("", (System.StringComparison)7) >= 0)
		{
			result = false;
		}
		if (text.IndexOf("*", (System.StringComparison)6) >= 1 && text2.IndexOf("patch_tmp_safemode_lock", (System.StringComparison)8) >= 1)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns true as soon as any adapter is up, is not loopback or tunnel, meets the speed
	/// threshold and lacks the excluded description. Example: an Ethernet adapter reporting
	/// 100,000,000 passes a 1,000,000 threshold.
	/// </summary>
	public virtual bool IsNetworkAvailable(long minimumSpeed)
	{
		if (!NetworkInterface.GetIsNetworkAvailable())
		{
			return false;
		}
		NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		foreach (NetworkInterface networkInterface in allNetworkInterfaces)
		{
			if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel && networkInterface.Speed >= minimumSpeed && !networkInterface.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Treats anything other than a 200 reply as blocked, and also treats a thrown exception as
	/// blocked.
	/// </summary>
	public virtual bool IsUrlBlocked(string url, out System.Exception error)
	{
		try
		{
			using System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler();
			httpClientHandler.Credentials = Credentials;
			httpClientHandler.Proxy = GetConfiguredProxy();
			using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler);
			System.Net.Http.HttpResponseMessage result = httpClient.GetAsync(url).Result;
			error = null;
			// Example: a 404 reply gives true here but false from IsUrlRestricted.
			return (int)result.StatusCode != 200;
		}
		catch (System.Exception ex)
		{
			error = ex;
			return true;
		}
	}

	/// <summary>
	/// Unlike IsUrlBlocked, a reply counts only when it is exactly 403, but a failed request still
	/// returns true with the exception in error.
	/// </summary>
	public virtual bool IsUrlRestricted(string url, out System.Exception error)
	{
		try
		{
			using System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler();
			httpClientHandler.Credentials = Credentials;
			httpClientHandler.Proxy = GetProxy();
			using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler);
			System.Net.Http.HttpResponseMessage result = httpClient.GetAsync(url).Result;
			error = null;
			return (int)result.StatusCode == 403;
		}
		catch (System.Exception ex)
		{
			error = ex;
			return true;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Net.IWebProxy GetWebProxy()
	{
		return proxy;
	}

	public virtual bool IsInterfaceDownDefault()
	{
		return IsInterfaceDown(56L);
	}

	/// <summary>
	/// Returns true when "virtual" appears in the description or name. A second test clears that
	/// flag when the description mentions hyper-v and the name mentions mainswitch, so the second
	/// test wins. Example: description "Hyper-V Virtual Ethernet Adapter" with name "vEthernet
	/// (MainSwitch)" matches both tests and returns false.
	/// </summary>
	private static bool IsVirtualAdapter(NetworkInterface adapter)
	{
		string text = adapter.Description.ToLower();
		string text2 = adapter.Name.ToLower();
		bool result = false;
		if (text.IndexOf("virtual", System.StringComparison.OrdinalIgnoreCase) >= 0 || text2.IndexOf("virtual", System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			result = true;
		}
		if (text.IndexOf("hyper-v", System.StringComparison.OrdinalIgnoreCase) >= 0 && text2.IndexOf("mainswitch", System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			result = false;
		}
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Net.IWebProxy GetCurrentProxy()
	{
		return proxy;
	}

	public virtual bool IsNetworkDownSlow()
	{
		return IsNetworkDown(118L);
	}

	/// <summary>
	/// Same scan as IsNetworkDown(long) with a different excluded description, returning true when
	/// no adapter qualifies.
	/// </summary>
	public virtual bool IsInterfaceDown(long minimumSpeed)
	{
		if (!NetworkInterface.GetIsNetworkAvailable())
		{
			return true;
		}
		NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		foreach (NetworkInterface networkInterface in allNetworkInterfaces)
		{
			// Description matching here is case-sensitive, unlike the ignore-case comparisons in
			// the other scans.
			if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel && networkInterface.Speed >= minimumSpeed && !networkInterface.Description.Equals("true", StringComparison.InvariantCulture))
			{
				return false;
			}
		}
		return true;
	}
}
