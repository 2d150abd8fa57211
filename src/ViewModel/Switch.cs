/*
 * Display wrappers for combo boxes and lists. Input takes a switcher input's id and long name
 * once, through out parameters, in its constructor. Ratio pairs a PresentationRatio with its
 * ToString text as Name. The parameterless constructors leave every property at its default.
 */
using BMDSwitcherAPI;


namespace ATEM_presentation.ViewModel
{
    public class Input
    {
        public IBMDSwitcherInput BMDInput;
        public Input()
        {
        }

        public Input(IBMDSwitcherInput input)
        {
            BMDInput = input;
            long inputId;
            input.GetInputId(out inputId);
            this.Id = inputId;
            string inputName;
            input.GetLongName(out inputName);
            this.Name = inputName;
        }

        public long Id
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
    }

    public class Ratio
    {
        public string Name
        {
            get;
            set;
        }

        public Model.PresentModel.PresentationRatio Value
        {
            get; set;
        }

        public Ratio()
        {
        }

        public Ratio(Model.PresentModel.PresentationRatio value)
        {
            Value = value;
            Name = value.ToString();
        }
    }
}
