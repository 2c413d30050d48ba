using System;
using System.Threading;
using zaltania.VeraControllerLib;
using zaltania.VeraControllerLib.JsonObjects;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// The home controllers found and the one in use. Requests run on worker threads; their
    /// results come as HADataChanged, their failures as HAResponseError, both on that thread.
    /// The controller is reached where HomeAutomationSettings says.
    /// </summary>
    public class HomeAutomation
    {
        private static readonly HomeAutomation _instance = new HomeAutomation();

        private HomeAutomation()
        {
            this.Veras = new Units();
        }

        public static HomeAutomation Instance
        {
            get { return _instance; }
        }

        public event EventHandler<HAChangeEventArgs> HADataChanged;

        public event EventHandler<HAResponseErrorArgs> HAResponseError;

        /// <summary>
        /// The units the last FindVeras found.
        /// </summary>
        public Units Veras { get; private set; }

        /// <summary>
        /// The unit in use; its Device holds its scenes once read.
        /// </summary>
        public Unit CurrrentUnit { get; private set; }

        /// <summary>
        /// Asks the locator for the units; DeviceList follows when they are in Veras.
        /// </summary>
        public void FindVeras()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                Units units;
                try
                {
                    units = GetController().FindUnits();
                }
                catch (Exception ex)
                {
                    this.OnResponseError(ex);
                    return;
                }
                this.Veras = units;
                this.OnDataChanged(HAChangeType.DeviceList);
            });
        }

        /// <summary>
        /// Makes the unit the one in use and reads its data; Scene follows when its scenes are
        /// there.
        /// </summary>
        public void OverrideVera(Unit unit)
        {
            this.CurrrentUnit = unit;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    unit.Device = GetController().GetUserData(unit);
                }
                catch (Exception ex)
                {
                    this.OnResponseError(ex);
                    return;
                }
                this.OnDataChanged(HAChangeType.Scene);
            });
        }

        private static VeraController GetController()
        {
            HomeAutomationSettings settings = new HomeAutomationSettings();
            return new VeraController(settings.LocatorUrl, settings.UnitPort);
        }

        private void OnDataChanged(HAChangeType change)
        {
            EventHandler<HAChangeEventArgs> handler = this.HADataChanged;
            if (handler != null)
            {
                handler(this, new HAChangeEventArgs(change));
            }
        }

        private void OnResponseError(Exception error)
        {
            EventHandler<HAResponseErrorArgs> handler = this.HAResponseError;
            if (handler != null)
            {
                handler(this, new HAResponseErrorArgs(error));
            }
        }
    }
}
