<%@ WebService Language="C#" Class="ALServices.ALSearchWS" %>
