// Stand-in for the Evsarix analytics identity services (namespace Evsarix.Analytics): the installation id (made once
// and kept in evsarix-installation-id.txt in the data folder) and the geo IP location of the device's network (the
// stand-in's network is in the US).
using System;
using System.IO;
using UnityEngine;

namespace Evsarix.Analytics
{
    public class GeoIpLocation
    {
        internal static readonly GeoIpLocation Current = new GeoIpLocation("US");

        readonly string country;

        GeoIpLocation(string country)
        {
            this.country = country;
        }

        public string getCountry()
        {
            return country;
        }
    }

    public interface IDetectGeoIpLocationChangeCallback
    {
        void onDetectGeoIpLocationChange(GeoIpLocation location);
    }

    public class IDetectGeoIpLocationChangeCallbackDelegates : ICallback, IDetectGeoIpLocationChangeCallback
    {
        public delegate void onDetectGeoIpLocationChangeDelegate(GeoIpLocation location);

        readonly onDetectGeoIpLocationChangeDelegate m_onDetectGeoIpLocationChangeDelegate;

        public IDetectGeoIpLocationChangeCallbackDelegates(onDetectGeoIpLocationChangeDelegate _onDetectGeoIpLocationChangeDelegate)
        {
            m_onDetectGeoIpLocationChangeDelegate = _onDetectGeoIpLocationChangeDelegate;
        }

        public void onDetectGeoIpLocationChange(GeoIpLocation location)
        {
            if (m_onDetectGeoIpLocationChangeDelegate != null)
                m_onDetectGeoIpLocationChangeDelegate(location);
        }
    }

    public static class DeviceIdentifiers
    {
        public static InstallationId getInstallationId()
        {
            string path = Path.Combine(Application.persistentDataPath, "evsarix-installation-id.txt");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(path, Guid.NewGuid().ToString());
            }
            return new InstallationId(File.ReadAllText(path).Trim());
        }
    }

    public class InstallationId
    {
        readonly string id;

        internal InstallationId(string id)
        {
            this.id = id;
        }

        public string getId()
        {
            return id;
        }
    }
}
