using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;

using NetToolKit;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// Break point, discrete flag, style and color changes reach a bound active symbol through
	/// NotifySetChange; caption changes never do.
	/// </summary>
	[Serializable]
	public class Band
	{
		//Point in scale of numbers where there are differencies
		private double bandBreakPoint;
		public double BandBreakPoint
		{
			get { return bandBreakPoint; }
			set 
			{
				// Equal values return early so the active symbol hears only of real changes.
				if (bandBreakPoint == value)
					return;
				bandBreakPoint = value; 
				NotifySetChange();
			}
		}
		//Point in scale of integers where there are differencies
		private int bandIntBreakPoint;
		public int BandIntBreakPoint
		{
			get { return bandIntBreakPoint; }
			set 
			{
				if (bandIntBreakPoint == value)
					return;
				bandIntBreakPoint = value;
				NotifySetChange();
			}
		}
		//TRUE if one value means just one value
		//False if a value means a limit
		private bool discreteValue;
		public bool DiscreteValue
		{
			get { return discreteValue; }
			set 
			{
				if (discreteValue == value)
					return;
				discreteValue = value; 
				NotifySetChange();
			}
		}
		public int symbolType = 0;	//0=UnitSymbol	1=ActiveSymbol

		//Each value has its own style, and strategy for changes
		private BandStyleOptions bandStyle;
		public BandStyleOptions BandStyle
		{
			get { return bandStyle; }
			set 
			{
				if (bandStyle == value)
					return;
				bandStyle = value; 
				NotifySetChange();
			}
		}

		//Color associated to the band
		private Color bandColor;
		public Color BandColor
		{
			get { return bandColor; }
			set 
			{
				if (bandColor == value)
					return;
				bandColor = value; 
				NotifySetChange();
			}
		}
		private string bandCaption;
		public string BandCaption
		{
			get { return bandCaption; }
			set { bandCaption = value; }
		}

		//for Active symbols
		[NonSerialized]
		internal ActiveSymbol activeSymbol = null;
		//Constructors

		public Band()
		{
			bandBreakPoint = 0;
			bandIntBreakPoint = 0;
			discreteValue = false;
			bandStyle = BandStyleOptions.Original;
			bandColor = Color.Black;
			bandCaption = "Band";
		}

		public Band(double breakPoint, int intBreakPoint, bool discrete, BandStyleOptions style, Color color, string caption)
		{
			// No active symbol is bound, so these setters never notify and symbolType stays 0.
			BandIntBreakPoint = intBreakPoint;
			BandBreakPoint = breakPoint;
			DiscreteValue = discrete;
			BandStyle = style;
			BandColor = color;
			BandCaption = caption;
		}
	
		public Band(double breakPoint, int intBreakPoint, bool discrete, BandStyleOptions style, Color color, string caption, ref object symbol)
		{
			symbolType = 1;

			// Bound before the setters run, so each argument that differs from its field's zero
			// default notifies during construction. A null symbol binds nothing; any other type
			// throws InvalidCastException.
			activeSymbol = (ActiveSymbol) symbol;

			BandIntBreakPoint = intBreakPoint;
			BandBreakPoint = breakPoint;
			DiscreteValue = discrete;
			BandStyle = style;
			BandColor = color;
			BandCaption = caption;
		}
	
		private void NotifySetChange()
		{
			if (activeSymbol != null)
			{
				activeSymbol.IsBandValueChanged = true;
				activeSymbol.TimerNotify();	 //Notify to Simulation Engine and to SymbolFactory
			}
		}
	}

	/// <summary>
	/// Implements ICustomTypeDescriptor so a property grid lists each band as its own property.
	/// </summary>
	[Serializable]
	public class BandCollection : CollectionBase, ICustomTypeDescriptor
	{
		public Band this[int index] {
			get { return (Band) List[index]; }
			set 
			{
				// A null assignment is ignored, as in Add.
				if (value!=null)
				{
					List[index] = value; 
				}
			}
		}

		public void Add(Band band) {
			if(band != null) List.Add(band);
		}

		public void Remove(Band band){
			if ( List.Contains(band)) List.Remove(band);
		}

		public void Remove(int index){
			if (index<Count) List.RemoveAt(index);
		}
	
		protected override void OnInsert(int index, Object newObject){
			Band band = newObject as Band;
			// A band still carrying the default caption is renamed by its 1-based position:
			// inserting at index 2 gives "Band3". Replacing through the indexer does not rename.
			if (band!=null && band.BandCaption.Equals("Band")){
				band.BandCaption = string.Format("Band{0}", index+1);
			}
			base.OnInsert (index, newObject);
		}

		public TypeConverter GetConverter()
		{
			return null;
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName()
		{
			return "";
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return null;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		private PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

			// Iterate the list of bands
			for (int i = 0; i < Count; i++)
			{
				// Create a property descriptor for the band item and add to the property descriptor collection
				BandPropertyDescriptor pd = new BandPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}

		/// <summary>
		/// The unfiltered interface call returns the collection's ordinary properties, not the
		/// bands.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return TypeDescriptor.GetProperties(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return null;
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public EventDescriptor GetDefaultEvent()
		{
			return null;
		}

		public string GetClassName()
		{
			return "";
		}
	}
}
