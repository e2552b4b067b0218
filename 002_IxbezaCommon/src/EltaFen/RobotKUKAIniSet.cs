/*
 * Holds the starting motion settings: PTP and linear velocity, maximum orientation velocity, an
 * advance count, two accelerations and four approximation values. Each property raises
 * PropertyChanged with its own name whenever it is set, even when the new value equals the old
 * one. The field initializers match the full constructor's defaults, so the parameterless
 * constructor and a full call with no arguments give equal values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    [Serializable()]
    public class RobotKUKAIniSet : INotifyPropertyChanged
    {
        public double IniPTPVel
        {
            get { return _IniPTPVel; }
            set { _IniPTPVel = value; OnPropertyChanged("IniPTPVel"); }
        }
        public double IniLINVel
        {
            get { return _IniLINVel; }
            set { _IniLINVel = value; OnPropertyChanged("IniLINVel"); }
        }
        public double MaxOriVel
        {
            get { return _MaxOriVel; }
            set { _MaxOriVel = value; OnPropertyChanged("MaxOriVel"); }
        }
        public int ADV
        {
            get { return _Adv; }
            set { _Adv = value; OnPropertyChanged("ADV"); }
        }

        public double ACCCP
        {
            get { return _AccCP; }
            set { _AccCP = value; OnPropertyChanged("ACCCP"); }
        }
        public double ACCPTP
        {
            get { return _AccPtp; }
            set { _AccPtp = value; OnPropertyChanged("ACCPTP"); }
        }
        public double CDIS
        {
            get { return _Cdis; }
            set { _Cdis = value; OnPropertyChanged("CDIS"); }
        }
        public double CPTP
        {
            get { return _Cptp; }
            set { _Cptp = value; OnPropertyChanged("CPTP"); }
        }
        public double CVEL
        {
            get { return _Cvel; }
            set { _Cvel = value; OnPropertyChanged("CVEL"); }
        }
        public double CORI
        {
            get { return _Cori; }
            set { _Cori = value; OnPropertyChanged("CORI"); }
        }

        /// <summary>
        /// Defaults kept by the parameterless constructor.
        /// </summary>
        private double _IniPTPVel = 15;
        private double _IniLINVel = 0.25;
        private double _MaxOriVel = 200;
        private int _Adv = 3;
        private double _AccCP = 0.0;
        private double _AccPtp = 0.0;
        private double _Cdis = 0.0;
        private double _Cptp = 0.0;
        private double _Cvel = 0.0;
        private double _Cori = 0.0;

        /// <summary>
        /// Iniptpvel is an int, so only whole numbers can be given here for IniPTPVel; set the
        /// property afterwards to use a fraction. Fields are assigned directly, so construction
        /// raises no change events.
        /// </summary>
        public RobotKUKAIniSet(int Iniptpvel = 15, double Inilinvel = 0.25, int Adv = 3, double AccCP = 0, double AccPtp = 0, double Cdis = 0, double Cptp = 0, double Cvel = 0, double Cori = 0, double maxorivel = 200)
        {
            _IniPTPVel = Iniptpvel;
            _IniLINVel = Inilinvel;
            _MaxOriVel = maxorivel;
            _Adv = Adv;
            _AccCP = AccCP;
            _AccPtp = AccPtp;
            _Cdis = Cdis;
            _Cptp = Cptp;
            _Cvel = Cvel;
            _Cori = Cori;
        }

        public RobotKUKAIniSet()
        {
        }

        #region INotifyPropertyChanged接口的实现

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the event is null and nothing happens. Otherwise each handler
        /// receives this object and the given name, which each setter passes as its own property
        /// name.
        /// </summary>
        protected void OnPropertyChanged(string properName)
        {
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged(this, new PropertyChangedEventArgs(properName));
        }
        #endregion
    }
}
