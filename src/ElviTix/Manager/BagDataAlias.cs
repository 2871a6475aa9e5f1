// BagData stands in namespace ElviTix.Manager (callers name it ElviTix.Manager.BagData); most
// callers name it BagData without a using, so the name is joined for the whole project here.
global using BagData = ElviTix.Manager.BagData;
