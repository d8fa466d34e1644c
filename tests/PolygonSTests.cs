using System;
using System.Collections.Generic;
using Xunit;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class PolygonSTests
    {
        [Fact]
        public void ErsetzePunkteMitRandKanten_NichtVerbundeneKanten_Wirft()
        {
            var poly = new PolygonS
            {
                Randkanten = new List<LinieS>
                {
                    new LinieS(new PunktS(0, 0), new PunktS(1, 0)),
                    new LinieS(new PunktS(2, 0), new PunktS(2, 2)),
                    new LinieS(new PunktS(2, 2), new PunktS(0, 0)),
                }
            };

            Assert.Throws<Exception>(() => poly.ErsetzePunkteMitRandKanten());
        }
    }
}
