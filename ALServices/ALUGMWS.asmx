<%@ WebService Language="C#" Class="ALServices.ALUGMWS" %>
