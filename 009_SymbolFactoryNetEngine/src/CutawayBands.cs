using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// A band of SymbolFactoryDotNet.Cutaway, modelled on Band: breakpoint, discrete flag, style
	/// and colour changes are reported through callbackBandChangeNotify; caption changes are not.
	/// </summary>
	[Serializable]
	public class CutawayBands
	{
		public delegate void NotifyBandChangeDelegate();
		[NonSerialized]
		public NotifyBandChangeDelegate callbackBandChangeNotify = null;

		private double bandBreakPoint;
		public double BandBreakPoint
		{
			get { return bandBreakPoint; }
			set
			{
				if (bandBreakPoint == value)
					return;
				bandBreakPoint = value;
				NotifySetChange();
			}
		}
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
		private CutawayBandStyleOptions bandStyle;
		public CutawayBandStyleOptions BandStyle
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
		private Color bandColor = Color.Black;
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
		public string BandCaption = "Band";

		public CutawayBands()
		{
		}

		public CutawayBands(double breakPoint, int intBreakPoint, bool discrete, CutawayBandStyleOptions style, Color color, string caption)
		{
			bandBreakPoint = breakPoint;
			bandIntBreakPoint = intBreakPoint;
			discreteValue = discrete;
			bandStyle = style;
			bandColor = color;
			BandCaption = caption;
		}

		private void NotifySetChange()
		{
			if (callbackBandChangeNotify != null)
				callbackBandChangeNotify();
		}
	}

	/// <summary>
	/// The bands of a Cutaway, modelled on BandCollection. A change of any band it holds reaches
	/// callbackBandCollectionChangeNotify through NotifyBandChange.
	/// </summary>
	[Serializable]
	public class CutawayBandCollection : CollectionBase
	{
		public delegate void NotifyBandCollectionChangeDelegate();
		[NonSerialized]
		public NotifyBandCollectionChangeDelegate callbackBandCollectionChangeNotify = null;

		public CutawayBands this[int index]
		{
			get { return (CutawayBands)List[index]; }
			set { List[index] = value; }
		}

		public void Add(CutawayBands band)
		{
			List.Add(band);
		}

		protected override void OnInsert(int index, object value)
		{
			((CutawayBands)value).callbackBandChangeNotify += new CutawayBands.NotifyBandChangeDelegate(NotifyBandChange);
			base.OnInsert(index, value);
		}

		public void NotifyBandChange()
		{
			if (callbackBandCollectionChangeNotify != null)
				callbackBandCollectionChangeNotify();
		}
	}

	/// <summary>
	/// Shows one band of a BandCollection as a property named "BandN" (1-based).
	/// </summary>
	public class BandPropertyDescriptor : PropertyDescriptor
	{
		private BandCollection collection;
		private int index;

		public BandPropertyDescriptor(BandCollection bands, int bandIndex) : base("Band" + (bandIndex + 1).ToString(), null)
		{
			collection = bands;
			index = bandIndex;
		}

		public override bool CanResetValue(object component) { return false; }
		public override Type ComponentType { get { return typeof(BandCollection); } }
		public override object GetValue(object component) { return collection[index]; }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType { get { return typeof(Band); } }
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { collection[index] = (Band)value; }
		public override bool ShouldSerializeValue(object component) { return true; }
	}
}
