using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using DataStore;

namespace ControlsLib
{
	public class Thermometer : LinearControl
	{
		Color tankColor = Color.Gray;
		Color liquidColor = Color.Red;

		SolidBrush LiquidBrush;
		SolidBrush TankBrush;

		public Thermometer() 
		{
			Orientation = Orientation.Vertical;
			ReverseScale = true;
		}
		
		protected override void DrawDynamic(Graphics g) 
		{
			DrawActiveBar(g);
			base.DrawDynamic(g);
		}
		
		private void DrawActiveBar(Graphics g) 
		{
            // The liquid column runs from StartPoint to the position of Value, BarWidth wide and
            // centred on CenterLine.
            Vector BarStart = new Vector(Direction, StartPoint[Direction], (decimal)(CenterLine - BarWidth / 2));
            Vector BarVector = new Vector(Direction, ToPoint(Value)[Direction] - StartPoint[Direction], BarWidth);
			VectorRectangle Rect = new VectorRectangle(BarStart, BarVector);
			LiquidBrush = GlobalFunctions.GetBrush(LiquidColor);
			if (LiquidColor != Color.Transparent)
				g.FillRectangle(LiquidBrush, Rect.PositiveRectangle().Round());
		}
		
		private void DrawInactiveBar(Graphics g) 
		{
            Vector BarStart = new Vector(Direction, StartPoint[Direction], CenterLine - BarWidth / (decimal)2);
            Vector BarVector = new Vector(Direction, EndPoint[Direction] - StartPoint[Direction], BarWidth);
			VectorRectangle AreaRect = new VectorRectangle(BarStart, BarVector);
			TankBrush = GlobalFunctions.GetBrush(TankColor);
			if (TankColor != Color.Transparent)
				g.FillRectangle(TankBrush, AreaRect.PositiveRectangle().Round());
			
			
			decimal Hdist;
			if(ReverseScale)
				Hdist = -(decimal)(System.Math.Sqrt(3) / 2);
			else
				Hdist = (decimal)(System.Math.Sqrt(3) / 2);
			// Prefix ++ raises Hdist by one before use, giving about 0.134 with ReverseScale and
			// 1.866 without. With BarWidth 10, the bulb starts 1.34 or 18.66 units back from
			// StartPoint. Its diameter is 2 × BarWidth.
			Vector Start = new Vector(Direction, StartPoint[Direction] - BarWidth * ++Hdist, StartPoint.GetSecondaryValue(Direction) - BarWidth);
            Vector End = new Vector(Direction, EndPoint[Direction] - BarWidth / (decimal)2, CenterLine - BarWidth / (decimal)2);

			
                LiquidBrush = GlobalFunctions.GetBrush(LiquidColor);
			// The bulb is drawn in the liquid colour in the static layer, which is why changing
			// LiquidColor invalidates the static image.
			if (LiquidColor != Color.Transparent) 
                g.FillEllipse(LiquidBrush, new VectorRectangle(Start, new Size(Round(2 * BarWidth), Round(2 * BarWidth))).PositiveRectangle().Round());
			
			if (TankColor != Color.Transparent) 
                g.FillEllipse(TankBrush, new VectorRectangle(End, new Vector(BarWidth-1,BarWidth-1)).PositiveRectangle().Round());
		}
		
		protected override void DrawStatic(Graphics g) 
		{
			DrawInactiveBar(g);
			base.DrawStatic(g);
		}

		public Color TankColor 
		{
			get { return tankColor; }
			set 
			{
				if (tankColor == value) return;
				tankColor = value;
				InvalidateStatic();
			}
		}

		public Color LiquidColor
		{
			get { return liquidColor; }
			set 
			{
				if (liquidColor == value) return;
				liquidColor = value;
				InvalidateStatic();
			}
		}
		protected override Size DefaultControlSize
		{
			get { return new Size(224, 112); }
		}

        public override void InitialControl()
        {
            _WriteDesignTimeValue();
        }

        public override void UpdateBinding(object value)
        {
            // value must be a boxed double. Anything at or above DEC_ERROR_DATA is shown as that
            // error value.
            IsError = ((double)value>=(double)DataStore.GlobalFunctions.DEC_ERROR_DATA);

            if (CanUpdate || IsIndicatorOnly || IsError)
            {
                if (IsError)
                    Value = DataStore.GlobalFunctions.DEC_ERROR_DATA;
                else
                    Value = (decimal)(double)value;
            }
            else
                CheckStartWait(IsEqual(Value, (decimal)(double)value, Decimal));

            base.UpdateBinding(value);
        }

    }
}
