/*
 * Holds the per-channel processing objects for analog inputs, math channels, analog outputs and
 * digital outputs in static arrays, builds them in InitialAll from the counts and tag
 * configuration in PR20_Global, and then runs one channel per ProcessTagValues call. A global
 * channel index is mapped onto the analog-input, math or analog-output block by subtracting that
 * block's start, and the matching filter, calculator, expression, converter or totalizer is run.
 * MathLock guards math expressions and converters, and AOLock guards output expressions, so the
 * Apply methods can recompile an expression while scanning continues. InitialAll must run before
 * any method that uses the arrays.
 */
using System;
using DataStore;
using JerrysLib;

namespace PR20_Lib
{
	public class DataProcessor
	{
        public static Filter[] Filters = null;
        public static Counter[] Conts = null;
        public static Totalizer[] Tolzs = null;
        public static MathCtrl[] MathExprs = null;
        public static MathCtrl[] AOExprs = null;
        public static TagConverter[] Converters = null;
        public static Calculator[] Calculators = null;
        public static ROC[] ROCs = null;
        public static DOCtrl[] DOs = null;

        public static object MathLock = new object();
        public static object AOLock = new object();
        private static TagData pTag = null;
        private static double AOV = 0.0D;
        /// <summary>
        /// Cycles 0 to 9; math channels of type 3 totalize only while it is 0.
        /// </summary>
        private static int ScanCnt = 0;
        /// <summary>
        /// Simulation time base, 0 to 3999, shared by every simulated channel.
        /// </summary>
        private static int SimCnt = 0;
        
        public static void ApplyMath(int Idx)
		{
            lock (MathLock) MathExprs[Idx].SetExpression();
		}

        public static void ApplyAllChange()
        {
            int i;

            // Recompiles every math and analog-output expression from its tag's current text, each
            // one under its own lock.
            for (i = 0; i < DataProcessor.MathExprs.Length; i++) ApplyMath(i);
            for (i = 0; i < DataProcessor.AOExprs.Length; i++) ApplyAO(i);
        }

		public static void ApplyAO(int Idx)
		{
            lock (AOLock) AOExprs[Idx].SetExpression();
		}

		public static void ApplyConverter(int Idx)
		{
            // Uses the same absolute channel index, m_nAI + Idx, that InitialAll gives this
            // converter.
            lock (MathLock) Converters[Idx].Init(PR20_Global.m_nAI + Idx);
		}

        public static void ApplyCont(int Idx)
        {
            Conts[Idx].Reset();
        }

		public static void InitialAll()
		{
			Filters = new Filter[PR20_Global.m_nAI];
			Conts = new Counter[PR20_Global.m_nMath];
			Tolzs = new Totalizer[PR20_Global.m_nMath];

			MathExprs = new MathCtrl[PR20_Global.m_nMath];
			AOExprs = new MathCtrl[PR20_Global.m_nAO];
			Converters = new TagConverter[PR20_Global.m_nMath];
			DOs = new DOCtrl[PR20_Global.m_nDO];
            // Calculators and ROCs hold analog inputs first and then math channels, so math
            // channel i sits at m_nAI + i.
            int n = PR20_Global.m_nAI + PR20_Global.m_nMath;
			Calculators = new Calculator[n];
			ROCs = new ROC[n];

			for( int i =0; i < Filters.Length; i++ )
			{
				Filters[i] = new Filter();
				Filters[i].Init( PR20_Global.TagCfg[i].m_Tag );
			}
            int n1 = 0;
            // Called before the MathCtrl objects below are created, because creating one compiles
            // its expression.
            SetMathDlg.AddTags();
			for( int i = 0; i < PR20_Global.m_nMath; i++ )
			{
				n1 = PR20_Global.m_nAI + i;
 				MathExprs[i] = new MathCtrl();
 				MathExprs[i].Init(PR20_Global.TagCfg[n1].m_Tag);
 				Conts[i] = new Counter();
				Conts[i].Init( PR20_Global.TagCfg[n1].m_Tag );
				Tolzs[i] = new Totalizer();
				Tolzs[i].Init( PR20_Global.TagCfg[n1].m_Tag );
				Converters[i] = new TagConverter();
				Converters[i].Init( n1 );
			}

			for( int i = 0; i < AOExprs.Length; i++ )
			{
				AOExprs[i] = new MathCtrl();
				AOExprs[i].Init( PR20_Global.AOCfg[i].m_Tag );
			}

			for( int i = 0; i < DOs.Length; i++ )
			{
				DOs[i] = new DOCtrl();
				DOs[i].Init( PR20_Global.DOCfg[i].m_Tag );
			}

			for( int i = 0; i < Calculators.Length; i++ )
			{
				Calculators[i] = new Calculator();
				Calculators[i].Init( PR20_Global.TagCfg[i] );
			}
			
            AllTempData.Initial(DataStore.GlobalFunctions.Displays, DataStore.GlobalFunctions.Pens);
		}

		public static void ProcessTagValues(int Idx)
		{			
			// Analog input: the index becomes 0-based within its block. In demo mode the value is
			// replaced by a simulated one before smoothing and calculation.
			if( Idx >= PR20_Global.m_StAI && Idx < PR20_Global.m_StAI + PR20_Global.m_nAI )
			{            
				Idx -= PR20_Global.m_StAI;
                if (PR20_Global.IsDemo==1) DataProcessor.Simulate(Idx);
				Filters[Idx].DoSMA();
				Calculators[Idx].Calculate();
			}
			if( Idx >= PR20_Global.m_StMath && Idx < PR20_Global.m_StMath + PR20_Global.m_nMath )
			{
				Idx -= PR20_Global.m_StMath;
				lock( MathLock )
				{					
					// Math channels share TagCfg with analog inputs, offset by m_nAI. Type 1
					// evaluates the expression and then converts, type 3 totalizes on one call in
					// ten, and other types reach only the calculator.
					pTag = (TagData)PR20_Global.TagCfg[PR20_Global.m_nAI + Idx].m_Tag;
					if( pTag.m_ChType == 1 ) 
					{
						MathExprs[Idx].Calculate();
						Converters[Idx].DoConvert();
					}
					else if( pTag.m_ChType == 3 )
					{
						if( ScanCnt == 0 ) Tolzs[Idx].DoTolz();
					}
				}
				Calculators[PR20_Global.m_nAI + Idx].Calculate();
			}
			if( Idx >= PR20_Global.m_StAO && Idx < PR20_Global.m_StAO + PR20_Global.m_nAO )
			{
				Idx -= PR20_Global.m_StAO;
				lock( AOLock ) 
				{
					pTag = (TagData)AOExprs[Idx].pTag;
					AOV = AOExprs[Idx].Calculate();
					// Scales the result to a fraction of the output range. For example, range
					// 4..20 and result 12 give (12-4)/16 = 0.5.
					pTag.ValueDouble = (AOV - pTag.m_RangeLow) / (pTag.m_RangeHigh - pTag.m_RangeLow);
				}
			}
			// Advances when the index left after the range adjustments is 0, and wraps after 10.
			if( Idx == 0 ) { ScanCnt++; if( ScanCnt >= 10 ) ScanCnt = 0; }
		}		

		public static void Simulate(int i)
		{
			double High, Mid, Var, Pos, Rate, H;
			int h = PR20_Global.m_nPen;
			int ii = 0;
            TagData pTag = PR20_Global.TagCfg[i].m_Tag;

			// Only configured analog-input channels are simulated. Channels form groups of m_nPen:
			// the group number ii picks the waveform, and the position within the group (Var)
			// shrinks the amplitude.
			if( pTag.m_ChType > 0 && i < PR20_Global.m_nAI )
			{
				// High is half the scale span and Mid its centre. With scale 0..100 and m_nPen 8,
				// channel 2 gets High 50, Mid 50 and Var 0.75, so it swings 37.5 around 50.
				High = (pTag.m_ScaleHigh-pTag.m_ScaleLow)/2;
				Mid = pTag.m_ScaleHigh - High;
				Var = 1 - (double)(i%h)/(double)PR20_Global.m_nPen;
				ii = i/h;        

				// Sine with a period of 4000 SimCnt steps.
				if( ii == 0 )  pTag.ValueDouble = Var * High * Math.Sin( SimCnt*Math.PI/2000 ) + Mid;
				else if( ii == 1 ) 
				{
					Rate = 0.0;
					// Triangle: Rate rises from -1 at 0 to 1 at 2000, then falls back toward -1
					// before 4000.
					if( SimCnt <= 2000 ) Rate = (double)(SimCnt-1000)/1000;
					else if( SimCnt < 4000 ) Rate = (3000.0-(double)SimCnt)/1000;
					pTag.ValueDouble = Var * High * Rate + Mid;					
				}
                else if (ii == 2)
				{
					// H is half the group size after integer division, so 8 gives 4. Each half of
					// the group tapers Var down from 1 on its own.
					H = (double)(h / 2);
					if( i % h < H ) Var = 1.0 - (i % h)/H;
					else Var = 1.0 - ((i % h)-H)/H;

					Rate = 0.0;
					// Ramps twice as fast as the triangle and is clipped to ±1, giving a trapezoid
					// that stays at 1 from 500 to 1500 and at -1 from 2500 to 3500.
					if( SimCnt <= 1000 ) Rate = (double)SimCnt/500;
					else if( SimCnt <= 3000 ) Rate = (2000.0-(double)SimCnt)/500;
					else if( SimCnt < 4000 ) Rate = ((double)SimCnt-4000.0)/500;
					if( Rate > 1.0 ) Rate = 1.0;
					else if( Rate < -1.0 ) Rate = -1.0;

					// The second half of the group is mirrored by subtracting it from 100.
					if( i%h < H ) pTag.ValueDouble = Var * High * Rate + Mid;
					else pTag.ValueDouble = 100.0 - (Var * High * Rate + Mid);
				}
				else if( ii == 3 )   pTag.ValueDouble = Var * High * Math.Cos(SimCnt*Math.PI/2000) + Mid;
				
			}

			// SimCnt advances only on calls for channel 0 and wraps to 0 at 4000.
			if( i == 0 )
			{
				SimCnt++; if( SimCnt == 4000 ) SimCnt = 0;
			}
		}

		public static void ClearDOs()
		{
			for( int i =0; i < DataProcessor.DOs.Length; i++ ) DataProcessor.DOs[i].ClearDOProcess();
		}

		public static void UpdateDOs()
		{
			for( int i =0; i < DataProcessor.DOs.Length; i++ ) DataProcessor.DOs[i].UpdateDO();
		}

		public static void ResetAllCalculators()
		{
			for( int i =0; i < DataProcessor.Calculators.Length; i++ ) DataProcessor.Calculators[i].Reset();
		}
	}
}
