/*
 * Abstract base for mappers that copy data between a unit model and a view model kept in a shared
 * notifying dictionary under VMKey: FromModel fills the view model, ToModel writes it back.
 */
using MellaVik.ViewModel.ErrorReportingTab;
using CBusLogicModel;
using CBusLogicModel.Units;
using MVVMBase.DictionaryViewModel;
using HydraCommon;

namespace MellaVik.Mapping
{
    public abstract class DataMapper
    {
        public string VMKey { get; set; }
        public NotifyingDictionary Dict { get; set; }
        public PelreNexConf Conf { get; set; }
        public CBusBaseModel Unit { get; set; }

        protected DataMapper(NotifyingDictionary container, string key)
        {
            Dict = container;
            VMKey = key;
        }

        /// <summary>
        /// This constructor leaves Dict unset, so Dict and Unit must be assigned before FromModel
        /// or ToModel runs.
        /// </summary>
        protected DataMapper(string key, PelreNexConf conf)
        {
            VMKey = key;
            Conf = conf;
        }

        public abstract void FromModel();

        public abstract void ToModel();
    }
}
