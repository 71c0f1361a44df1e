/*
 * Turns the points of a schedule plot (ParameterScheduleEdit.GraphData: hour and ventilation step
 * at the start and the end of each segment) into the line of the plot, a bar per segment on a
 * field of 24 hours by steps 0 to 7, Breite x Hoehe pixels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.Steuerelemente.Picker;

namespace KLboxInbetriebnahme.Steuerelemente
{
    public class ZpGraphConverter : OneWayValueConverter
    {
        public const double Breite = 480;
        public const double Hoehe = 140;

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<MultiDataValue> punkte = ((IEnumerable<MultiDataValue>)value).ToList();
            PointCollection linie = new PointCollection();
            linie.Add(new Point(0, Hoehe));
            for (int i = 0; i + 1 < punkte.Count; i += 2)
            {
                double start = System.Convert.ToDouble(punkte[i].IndependentValue) * Breite / 24;
                double ende = System.Convert.ToDouble(punkte[i + 1].IndependentValue) * Breite / 24;
                double stufe = Hoehe - System.Convert.ToDouble(punkte[i].DependentValue) * Hoehe / 7;
                linie.Add(new Point(start, Hoehe));
                linie.Add(new Point(start, stufe));
                linie.Add(new Point(ende, stufe));
                linie.Add(new Point(ende, Hoehe));
            }
            linie.Add(new Point(Breite, Hoehe));
            return linie;
        }
    }
}
