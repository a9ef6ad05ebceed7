/*
 * Stores an ordered list of Step records in the executable's appSettings, one key per step named
 * "step1", "step2" and so on, with a value of the form "From,To,Color". GetStep reads and parses
 * one key, and GetAllSteps and RemoveAllSteps walk the numbers upward from 1 until a key is
 * missing. SaveSteps clears the existing keys and then writes the given list back, numbered from
 * 1. All of this goes through the static configFile field, which the constructor opens.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace SerialColors.Data
{
    public class DataSettings
    {
        public DataSettings()
        {
            configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Numbers have no padding, so step 3 maps to the key "step3".
        /// </summary>
        private string MakeKey(int stepNumber)
        {
            return string.Format("step{0}", stepNumber);
        }

        private string MakeValue(Step step)
        {
            return string.Format("{0},{1},{2}", step.From, step.To, step.Color);
        }

        public Step GetStep(int stepNumber)
        {
            KeyValueConfigurationElement setting = configFile.AppSettings.Settings[MakeKey(stepNumber)];
            if (setting == null)
            {
                return null;
            }
            else
            {
                // A value of "10,20,255" gives From 10, To 20 and Color 255, while a missing or
                // non-numeric part makes Parse throw.
                List<string> valores = new List<string>(setting.Value.Split(','));
                return new Step
                {
                    From = int.Parse(valores[0]),
                    To = int.Parse(valores[1]),
                    Color = ulong.Parse(valores[2]),
                };
            }
        }

        public void RemoveAllSteps()
        {
            int stepNumber = 0;
            // The pre-increment makes step1 the first key looked up, and removal stops at the
            // first missing number, so keys after a gap are kept.
            Step step = GetStep(++stepNumber);

            while (step != null)
            {
                RemoveStep(stepNumber);
                step = GetStep(++stepNumber);
            }
        }

        public List<Step> GetAllSteps()
        {
            var steps = new List<Step>();
            int stepNumber = 1;
            // Reading stops at the first missing number, so stored keys step1, step2 and step4
            // yield only two steps.
            Step step = GetStep(stepNumber++);

            while (step != null)
            {
                steps.Add(step);
                step = GetStep(stepNumber++);
            }

            return steps;
        }

        public void RemoveStep(int stepNumber)
        {
            RemoveKey(MakeKey(stepNumber));
        }

        private void AddUpdateAppSettings(string key, string value)
        {
            try
            {
                KeyValueConfigurationCollection settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }

                // Only modified entries are written, and the refresh makes later
                // ConfigurationManager reads see the new value; a configuration error is printed
                // rather than rethrown.
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }

        private void RemoveKey(string key)
        {
            configFile.AppSettings.Settings.Remove(key);
            configFile.Save(ConfigurationSaveMode.Modified);
        }

        public void SaveSteps(List<Step> steps)
        {
            // Clearing first means higher-numbered old steps are not left over when the new list
            // is shorter.
            this.RemoveAllSteps();
            var count = 0;
            steps.ForEach(step =>
            {
                AddUpdateAppSettings(MakeKey(++count), MakeValue(step));
            });
        }

        /// <summary>
        /// The field is static, so every instance shares it and each new DataSettings reopens and
        /// replaces it.
        /// </summary>
        public static Configuration configFile;
    }
}
