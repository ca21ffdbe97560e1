/*
 * Edits the connection settings of a server device (host, port, user name and password), held in a
 * ServerModel parsed from the given XML or created new. Validation runs through IDataErrorInfo:
 * each indexer call rechecks one field and records its message in Errors, but messages stay hidden
 * from the view until a test attempt with errors or a call to Validate turns suppression off. A
 * BackgroundWorker runs the login test against the model, and GetDeviceConfig returns the model's
 * XML only when no errors are recorded.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Xml.Linq;
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using PluginSupport.Commands;
using PluginSupport.ViewModels;
using System.Linq;
using System.Collections.Generic;

namespace LantedorPlugin.UI.ViewModels
{
    public class ServerConfigViewModel : NotifyPropertyChangedBase, IDataErrorInfo, IDisposable
    {
        private RelayCommand _testConnectionCommand;
        private bool _isTestConnectionProgress;
        private readonly ServerModel _model;
        private BackgroundWorker _testConnectionBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// True until the first Validate call or a test attempt with recorded errors; while true,
        /// the indexer still fills Errors but returns null so no field shows an error. Nothing here
        /// sets it back to true.
        /// </summary>
        private bool _suppressValidators = true;
        /// <summary>
        /// Keyed by property name and updated one key at a time by the indexer, so it reflects the
        /// last time each field was queried, not necessarily the current values.
        /// </summary>
        private Dictionary<string, string> Errors = new Dictionary<string, string>();

        public ServerConfigViewModel(XDocument serverConfig)
        {
            if (serverConfig != null)
            {
                string errorMessage;
                // _model comes from the out parameter; neither the return value nor errorMessage
                // is read.
                ServerModel.TryParse(serverConfig.Root, out _model, out errorMessage);
            }
            else
            {
                _model = new ServerModel(true);
            }

            _testConnectionBackgroundWorker.DoWork += TestConnectionBackgroundWorkerDoWork;
            _testConnectionBackgroundWorker.RunWorkerCompleted += TestConnectionBackgroundWorkerRunWorkerCompleted;
        }

        /// <summary>
        /// Gets or sets the host or IP of the server.
        /// </summary>
        public string HostOrIP
        {
            get
            {
                return _model.HostOrIP;
            }

            set
            {
                if (_model.HostOrIP != value)
                {
                    _model.HostOrIP = value;
                    // IsChanged feeds refreshNeed in GetDeviceConfig; every editable setter sets
                    // it, while TestResult does not.
                    _model.IsChanged = true;
                    OnPropertyChanged("HostOrIP");
                }
            }
        }

        /// <summary>
        /// Gets or sets the port of the server to connect to.
        /// </summary>
        public string Port
        {
            get
            {
                return _model.Port;
            }

            set
            {
                if (_model.Port != value)
                {
                    _model.Port = value;
                    _model.IsChanged = true;
                    OnPropertyChanged("Port");
                    
                }
            }
        }

        /// <summary>
        /// Gets or sets Username to login to the server.
        /// </summary>
        public string UserName
        {
            get
            {
                return _model.UserName;
            }

            set
            {
                if (_model.UserName != value)
                {
                    _model.UserName = value;
                    _model.IsChanged = true;
                    OnPropertyChanged("UserName");
                    
                }
            }
        }

        /// <summary>
        /// Gets or sets the password to login to the server.
        /// </summary>
        public string Password
        {
            get
            {
                return _model.Password;
            }

            set
            {
                if (_model.Password != value)
                {
                    _model.Password = value;
                    _model.IsChanged = true;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// Gets and sets Test connection result.
        /// </summary>
        public string TestResult
        {
            get { return _model.TestResult; }
            set
            {
                if (value != _model.TestResult)
                {
                    _model.TestResult = value;
                    OnPropertyChanged("TestResult");
                }
            }
        }

        /// <summary>
        /// can test be done?
        /// </summary>
        public bool IsTestConnectionEnabled
        {
            // Derived from the worker's state, so it has no setter; the worker handlers raise its
            // change notification themselves.
            get { return !_testConnectionBackgroundWorker.IsBusy; }
        }

        /// <summary>
        /// Can test be done?
        /// </summary>
        public bool IsTestConnectionProgress
        {
            get
            {
                return _isTestConnectionProgress;
            }

            set
            {
                if (_isTestConnectionProgress != value)
                {
                    _isTestConnectionProgress = value;
                    OnPropertyChanged("IsTestConnectionProgress");
                }
            }
        }

        /// <summary>
        /// test connection
        /// </summary>
        public ICommand TestConnectionCommand
        {
            get
            {
                if (_testConnectionCommand == null)
                {
                    _testConnectionCommand = new RelayCommand(() =>
                    {
                        // Clicks while a test runs are ignored; when errors are recorded the test
                        // is skipped and the hidden messages are revealed instead.
                        if (!_testConnectionBackgroundWorker.IsBusy)
                        {
                            if (Errors.Count == 0)
                            {
                                _testConnectionBackgroundWorker.RunWorkerAsync();
                            }
                            else
                            {
                                DisableSuppressValidators();
                            }
                        }
                    });
                }

                return _testConnectionCommand;
            }
        }

        /// <summary>
        /// Gets The error message to be displayed in the tool-tip.
        /// If there is no error, it should return an empty string ("")
        /// </summary>
        public string Error
        {
            get
            {
                string ret = null;
                if (Errors != null && Errors.Count > 0)
                {
                    // Returns the first entry in the dictionary's enumeration, or null when
                    // nothing is recorded.
                    ret = Errors.ToList()[0].Value;
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets The error message relative to this property.
        /// If there is no error on the new value being set, this should returns an empty string ("")
        /// </summary>
        /// <param name="columnName">The name of the property whose error message to get.</param>
        public string this[string columnName]
        {
            get
            {
                string ret = null;
                // Removing first keeps the later Add from throwing on a duplicate key and drops an
                // error that has since been corrected.
                Errors.Remove(columnName);

                // Only HostOrIP, Port and UserName have rules; Password and any other name always
                // pass. HostOrIP and UserName reject only null or empty, so a host of spaces
                // passes, while Port also rejects whitespace.
                if (columnName == "HostOrIP")
                {
                    if (string.IsNullOrEmpty(HostOrIP))
                        ret = "A host is required";
                }
                else if (columnName == "Port")
                {
                    // Examples: a blank port gives the range message, "abc" the numeric one,
                    // "70000" parses but exceeds 65535 and gets the range message, and "8080"
                    // passes.
                    if (string.IsNullOrWhiteSpace(Port))
                    {
                        ret = "Port value must be between 0 and 65535";
                    }
                    else
                    {
                        int number;
                        if (int.TryParse(Port, out number))
                        {
                            if (number < 0 || number > 65535)
                                ret = "Port value must be between 0 and 65535";
                        }
                        else
                        {
                            ret = "Port value must be numeric";
                        }
                    }
                }
                else if (columnName == "UserName" && string.IsNullOrEmpty(UserName))
                    ret = "Username cannot be null or empty string";

                if (!string.IsNullOrEmpty(ret))
                {
                    Errors.Add(columnName, ret);
                }

                // Applied after recording, so Errors stays current while the view shows nothing.
                if (_suppressValidators)
                    ret = null;

                return ret;
            }
        }
        /// <summary>
        /// Validates user input.
        /// </summary>
        /// <param name="errormessage">Out Validation error.</param>
        /// <returns>True if user input is valid else false.</returns>
        public bool Validate(out string errormessage)
        {
            bool ret = true;
            errormessage = string.Empty;

            // Reads Errors as left by earlier indexer calls; the revalidation triggered below
            // happens after the message is chosen, so it can only affect later calls.
            if (Errors.Count > 0)
            {
                errormessage = Errors.ToList()[0].Value;
                ret = false;
            }

            DisableSuppressValidators();

            return ret;
        }

        private void DisableSuppressValidators()
        {
            // Once this is false the indexer returns its messages, so the notifications below let
            // bound fields show them; Password is notified too although it has no rule.
            _suppressValidators = false;

            // Revalidate all the fields
            OnPropertyChanged("HostOrIP");
            OnPropertyChanged("Port");
            OnPropertyChanged("UserName");
            OnPropertyChanged("Password");
        }

        /// <summary>
        /// Gets Server Xml.
        /// </summary>
        /// <param name="refreshNeed">Out Indicates whether refresh is needed.</param>
        /// <returns>The Server Model xml.</returns>
        public XDocument GetDeviceConfig(out bool refreshNeed)
        {
            // Returns null with refreshNeed false when Validate fails; because Validate is called
            // here, it also switches error display on.
            XDocument xmlDocument = null;
            refreshNeed = false;

            string error;
            if (Validate(out error))
            {
                xmlDocument = _model.ToXmlDocument();

                // A new server never asks for a refresh, even after edits; an existing one does
                // only when a setter has marked it changed.
                if (_model.IsChanged && !_model.IsNew)
                {
                    refreshNeed = true;
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Dispose background workers.
        /// </summary>
        public void Dispose()
        {
            if (_testConnectionBackgroundWorker != null)
            {
                _testConnectionBackgroundWorker.Dispose();
            }
        }

        private void TestConnectionBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork, when IsBusy is false again, so raising IsTestConnectionEnabled
            // now re-enables the test.
            IsTestConnectionProgress = false;
            OnPropertyChanged("IsTestConnectionEnabled");
        }

        private void TestConnectionBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // A new wrapper is created for each test run.
            var wrapper = new LantedorApiWrapper();

            // These run on the worker thread; IsBusy is already true here, so
            // IsTestConnectionEnabled now reads false.
            IsTestConnectionProgress = true;
            OnPropertyChanged("IsTestConnectionEnabled");
            // Errors is rechecked; if entries appeared after the command started, no login is
            // tried and TestResult keeps its previous text.
            if (Errors.Count == 0)
            {
                TestResult = "Testing ...";
                ResultCode result = wrapper.TestLogin(_model, true);

                // Any ResultCode other than ResultCode_Success is reported as a failure.
                TestResult = result == ResultCode.ResultCode_Success ? "Connected Successfully" : "Failed To Connect";
            }
        }
    }
}
